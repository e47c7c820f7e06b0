// Stand-in for Silverlight's System.Windows.MessageBox: no window can be shown here, so the box
// writes its caption and text to standard error and answers OK.
namespace System.Windows
{
    public enum MessageBoxButton { OK = 0, OKCancel = 1 }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2 }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.Error.WriteLine("{0}: {1}", caption, messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
