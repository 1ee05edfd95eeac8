/*
 * Lists the CA certificates of one environment (prod, test or dev) and marks which ones are
 * installed; a constructor flag picks roots or intermediates. The roots field selects the
 * environment. ChangeCertsTypeAsync swaps it and reloads, and getCertsAsync builds models
 * off-thread through getCertsPreviewAsync before refilling Certs. Install and uninstall act on
 * storeLocation, which InstallUnderLocalMachine sets; choosing LocalMachine without admin rights
 * relaunches the program elevated. Holding left Ctrl and left Shift in the main window sets IsDev,
 * and releasing either clears it.
 */
using BRARATIX.CertificateModels;
using BRARATIX.CertificateModels.Interfaces;
using BRARATIX.Commands;
using BRARATIX.UserControls;
using ValleTra;
using Process = System.Diagnostics.Process;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Security.Principal;
using System;
using System.Windows;
using System.Reflection;
using System.Collections.ObjectModel;

namespace BRARATIX.ViewModels
{
    public class CaCertsVM : BaseVM
	{
		/// <summary>
		/// The environment is identified by reference, since other methods compare this field with
		/// the CaCerts lists using ==, so it must hold one of those list instances.
		/// </summary>
		private List<X509Certificate2> roots = CaCerts.ProdRoots;
		private StoreLocation storeLocation = StoreLocation.CurrentUser;
		private bool installUnderLocalMachine;
		/// <summary>
		/// Read once at construction, so gaining rights takes a new process, which runAsAdmin
		/// starts.
		/// </summary>
		private readonly bool adminRights = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
		private ObservableCollection<DorteLorCertificate> _certs = new ObservableCollection<DorteLorCertificate>();
		private bool showRoots;
		private bool isTest;
		private bool isDev;

		public CaCertsVM(bool showRoots)
		{
			this.showRoots = showRoots;
			if (this.adminRights)
			{
				InstallUnderLocalMachine = true;
				storeLocation = StoreLocation.LocalMachine;
			}
			else
			{
				InstallUnderLocalMachine = false;
			}
			
			ChangeCertsTypeCommand = new CaCerts_ChangeCertsTypeCommandAsync(this);
			InstallUninstallCertCommand = new InstallUninstallCertCommandAsync(this);
			RefreshCommand = new RelayCommandAsync(RefreshAsync);
			SaveCertCommand = new SaveCertCommand(this);
			// The first load is not awaited, so Certs may still be empty when the constructor
			// returns and fills in later.
			RefreshAsync().ConfigureAwait(false);
			Events.MainWindow_KeyDownEvent += KeyDownEvent;
			Events.MainWindow_KeyUpEvent += KeyUpEvent;
		}

		public ICommand ChangeCertsTypeCommand { get; set; }

		public ICommand InstallUninstallCertCommand { get; set; }

		public RelayCommandAsync RefreshCommand { get; set; }

		public ICommand SaveCertCommand { get; set; }

		public CertsEnviromentType LastCerts { get; set; }

		public DorteLorCertificate SelectedIndex { get; set; }

		/// <summary>
		/// True with admin rights selects LocalMachine, and true without them starts an elevated
		/// relaunch and leaves storeLocation as it was. False selects CurrentUser.
		/// </summary>
		public bool InstallUnderLocalMachine
		{
			get
			{
				return this.installUnderLocalMachine;
			}
			set
			{
				this.installUnderLocalMachine = value;
				if (value && this.adminRights == true)
				{
					this.storeLocation = StoreLocation.LocalMachine;
					return;
				}
				else if (value && this.adminRights != true)
				{
					runAsAdmin();
					return;
				}
				this.storeLocation = StoreLocation.CurrentUser;
			}
		}

		public bool IsTest
		{
			get
			{
				return isTest;
			}
			set
			{
				isTest = value;
				OnPropertyChanged(nameof(IsTest));
			}
		}

		public bool IsDev
		{
			get
			{
				return isDev;
			}
			set
			{
				isDev = value;
				if (value)
				{
					OnPropertyChanged(nameof(IsDev));
				} else
				{
					// Assigning IsTest its own value raises IsTest's change notification too.
					IsTest = this.IsTest;
					this.OnPropertyChanged(nameof(IsDev));
				}
			}
		}

		public ObservableCollection<DorteLorCertificate> Certs
		{
			get
			{
				return this._certs;
			}
			set
			{
				this._certs = value;
				this.OnPropertyChanged("Certs");
			}
		}

		private async Task getCertsAsync()
		{
			// The reference is taken before the await, so a switch of environment during loading
			// can be detected afterwards.
			var roots = this.roots;
			var res = await getCertsPreviewAsync();
			// A newer environment has started its own reload, which fills the list.
			if (roots != this.roots)
				return;
				// The list is emptied and refilled in place, so the collection instance bound to
				// the view stays the same.
				Certs.Clear();
				foreach (var cert in res)
					Certs.Add(cert);
		}

		/// <summary>
		/// Each certificate gets its own thread-pool task, and all of them check against one store
		/// snapshot taken beforehand. Task.WhenAll returns results in task order, so the list keeps
		/// the order of the source certificates.
		/// </summary>
		private async Task<List<DorteLorCertificate>> getCertsPreviewAsync()
		{
			var tmpCerts = new List<DorteLorCertificate>();
			X509Certificate2Collection installedCerts = null;
			var resArr = new List<Task<DorteLorCertificate>>();
			if (this.showRoots)
			{
				// This preview always reads installation state from the CurrentUser store.
				installedCerts = X509Utils.GetRootsCertificate2Collection(StoreLocation.CurrentUser);
				foreach (var cert in this.roots)
				{
					resArr.Add(Task.Run(() =>
					{
						return (new RootCertificateModel(cert)
						{
							IsInstalled = X509Utils.IsCaCertInstalled(cert, installedCerts)
						}) as DorteLorCertificate;
					}));
				}
			}
			else
			{
				installedCerts = X509Utils.GetIntermediatesCertificate2Collection(StoreLocation.CurrentUser);
				installedCerts = X509Utils.FilterForDORTELORCerts(installedCerts, this.roots);
				// The intermediate list is chosen by the roots reference: ProdRoots gives prod,
				// TestRoots gives test, and any other value gives the dev intermediates.
				foreach (var cert in ((this.roots == CaCerts.ProdRoots) ? 
					CaCerts.ProdIntermediateCerts : 
					((this.roots == CaCerts.TestRoots) ? 
						CaCerts.TestIntermediateCerts : 
						CaCerts.DevIntermediatesCerts
					)))
				{
					resArr.Add(Task.Run(() =>
					{
						return (new IntermediateCertificateModel(cert)
						{
							IsInstalled = X509Utils.IsCaCertInstalled(cert, installedCerts)
						}) as DorteLorCertificate;
					}));
				}
			}
			foreach (var res in await Task.WhenAll(resArr))
				tmpCerts.Add(res);
			return tmpCerts;
		}

		/// <summary>
		/// A synchronous variant that reads the store at storeLocation and fills Certs directly,
		/// with no stale-environment check.
		/// </summary>
		private void getCerts()
		{
			this.Certs.Clear();
			X509Certificate2Collection installedCerts = null;
			if (this.showRoots)
			{
				installedCerts = X509Utils.GetRootsCertificate2Collection(this.storeLocation);
				foreach (var cert in this.roots)
				{
					this.Certs.Add(new RootCertificateModel(cert)
					{
						IsInstalled = X509Utils.IsCaCertInstalled(cert, installedCerts)
					});
				}
			}
			else
			{
				installedCerts = X509Utils.GetIntermediatesCertificate2Collection(this.storeLocation);
				installedCerts = X509Utils.FilterForDORTELORCerts(installedCerts, this.roots);
				foreach (var cert in ((this.roots == CaCerts.ProdRoots) ? 
					CaCerts.ProdIntermediateCerts : 
					((this.roots == CaCerts.TestRoots) ? 
						CaCerts.TestIntermediateCerts : 
						CaCerts.DevIntermediatesCerts
					)))
				{
					this.Certs.Add(new IntermediateCertificateModel(cert)
					{
						IsInstalled = X509Utils.IsCaCertInstalled(cert, installedCerts)
					});
				}
			}
		}

		/// <summary>
		/// The shell verb runas asks Windows for elevation. If starting the process throws, for
		/// example because the prompt is declined, the setter sends the store back to CurrentUser.
		/// </summary>
		private void runAsAdmin()
		{
			try
			{
				var proc = new Process();
				proc.StartInfo = new System.Diagnostics.ProcessStartInfo(Assembly.GetExecutingAssembly().Location);
				proc.StartInfo.UseShellExecute = true;
				proc.StartInfo.Verb = "runas";

				proc.Start();
				Application.Current.MainWindow.Close();
			}
			catch
			{
				InstallUnderLocalMachine = false;
			}
		}

		/// <summary>
		/// Trace of an uninstall: attempt 0 removes the certificate from storeLocation and attempt
		/// 1 from the other store. Attempt 2 tries the other store again, then shows an error and
		/// stops. That makes at most three removals, and the loop ends early once a fresh preview
		/// no longer shows the certificate as installed.
		/// </summary>
		public async Task InstallUninstallCertAsync(object sender)
		{
			var isInstalled = false;
			var failed = false;
			try
			{
				await Task.Run(async () =>
				{
					// A sender that is not a DorteLorCertificate becomes null and throws inside
					// the try. failed is set, but isInstalled is still false, so no dialog is
					// shown.
					var certificate = sender as DorteLorCertificate;
					if (certificate.IsInstalled == false)
						certificate.InstallCert(this.storeLocation);
					else
					{
						isInstalled = true;
						var attempt = 0;
						do
						{
							if (attempt == 0)
								certificate.UninstallCert(this.storeLocation);
							else
								certificate.UninstallCert
									((this.storeLocation == StoreLocation.LocalMachine) ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
							if (attempt > 1)
							{
								await MsgDialogs.MsgError(Helpers.FindResource("ErrorTitle") ?? "", Helpers.FindResource("UninstallLoopError") ?? "", "OK");
								break;
							}
							attempt++;
						}
						while ((await this.getCertsPreviewAsync()).Any(x => x.Certificate == certificate.Certificate && x.IsInstalled == true));
					}
				});
			}
			catch
			{
				failed = true;
			}
			// Only a failed uninstall produces a message. A failed install is silent, and the list
			// is reloaded in every case.
			if (failed && isInstalled)
				await MsgDialogs.MsgError(Helpers.FindResource("ErrorTitle") ?? "", Helpers.FindResource("UninstallError") ?? "", "OK");
			await getCertsAsync().ConfigureAwait(false);
		}

		public async Task ChangeCertsTypeAsync(CertsEnviromentType type)
		{
			// While the dev roots are active, LastCerts keeps whatever value it had before.
			if (this.roots == CaCerts.ProdRoots)
				LastCerts = CertsEnviromentType.ProdCerts;
			else if (this.roots == CaCerts.TestRoots)
				LastCerts = CertsEnviromentType.TestCerts;
			// A type not listed here leaves roots unchanged, but the list is still reloaded.
			switch (type)
			{
				case CertsEnviromentType.ProdCerts:
					this.roots = CaCerts.ProdRoots;
					break;
				case CertsEnviromentType.TestCerts:
					this.roots = CaCerts.TestRoots;
					break;
				case CertsEnviromentType.DevCerts:
					this.roots = CaCerts.DevRoots;
					break;
			}
			await getCertsAsync().ConfigureAwait(false);
		}

		public async Task RefreshAsync()
		{
			await getCertsAsync().ConfigureAwait(false);
		}

		public void SaveCert(SaveCertButton button)
		{
			// With no selection nothing is saved. Otherwise the selected certificate is wrapped in
			// a new OtherCertificateModel.
			if (SelectedIndex != null)
				button.SaveWithoutClick(new OtherCertificateModel(SelectedIndex.Certificate));
		}

		private void KeyDownEvent(object sender, KeyEventArgs e)
		{
			// Both left modifiers must be down at the moment any key is pressed.
			if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftShift))
				IsDev = true;
		}

		private void KeyUpEvent(object sender, KeyEventArgs e)
		{
			// Releasing either modifier is enough to leave dev mode.
			if (Keyboard.IsKeyUp(Key.LeftCtrl) || Keyboard.IsKeyUp(Key.LeftShift))
				IsDev = false;
		}
	}
}
