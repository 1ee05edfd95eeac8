/*
 * A RelayRefreshCommand under another name, built from the same action.
 */
using System;

namespace BRARATIX.Commands
{
    public class RelayCommand : RelayRefreshCommand
    {
        public RelayCommand(Action action) : base(action)
        {
        }
    }
}
