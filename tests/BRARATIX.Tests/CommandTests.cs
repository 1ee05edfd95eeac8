/*
 * Checks that RelayCommandAsync reports itself disabled while its asynchronous action runs. It
 * also checks that the command is enabled again once the action completes, whether the action
 * succeeds or fails.
 */
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using BRARATIX.Commands;
using Xunit;

namespace BRARATIX.Tests
{
    public class CommandTests
    {
        [Fact]
        public void RefreshCommandIsDisabledWhileItsActionRuns()
        {
            // The pending task keeps the action running until the test completes it.
            var action = new TaskCompletionSource();
            var command = new RelayCommandAsync(() => action.Task);
            Assert.True(command.CanExecute(null));

            command.Execute(null);
            Assert.False(command.CanExecute(null));

            action.SetResult();
            // Re-enabling may come from a continuation, so CanExecute is polled for up to 5000 ms.
            Assert.True(SpinWait.SpinUntil(() => command.CanExecute(null), 5000));
        }

        [Fact]
        public void RefreshCommandIsEnabledAgainAfterItsActionFails()
        {
            var command = new RelayCommandAsync(() => Task.FromException(new CryptographicException()));

            command.Execute(null);
            // The faulted task is already complete, so the command is expected to be enabled at
            // once and Execute not to throw.
            Assert.True(command.CanExecute(null));
        }
    }
}
