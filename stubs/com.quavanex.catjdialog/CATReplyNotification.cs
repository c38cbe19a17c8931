// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATReplyNotification, the answer to an ask box.
namespace com.quavanex.catjdialog
{
    public class CATReplyNotification : CATNotification
    {
        private int _reply;

        public CATReplyNotification() : base("Reply") { }

        public virtual int getReply() { return _reply; }

        internal void setReply(int reply) { _reply = reply; }
    }
}
