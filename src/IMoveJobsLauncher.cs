using System;
using System.Runtime.InteropServices;

using Sage.Messaging;

namespace Sage.CRE.PJMoveJobsForms
{
    // This is the .NET interface that is visible to COM.
    // Make sure your method signatures don't include any framework elements.
    [ComVisible(true)]
    [Guid("E2F1F1B4-F74F-4338-8651-1E01C8D38A49")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [AutomationProxy(true)]
    public interface IMoveJobsLauncher
    {
        /// <summary>
        /// COM callers should set the message board, message id and parent window first, because
        /// the launch reads all three.
        /// </summary>
        void LaunchMoveJobsWizard();
        void SetMessageBoard(IMessageBoard messageBoard);
        void SetTaskClosingMessageId(string taskClosingMessageId);
        void SetParentWindow(IntPtr parentWindowHandle);
    }
}
