// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATAskBox, a question to the user that the
// host answers with reply().
namespace com.quavanex.catjdialog
{
    using com.quavanex.catjsystem;

    public class CATAskBox : CATDialog
    {
        private readonly CATReplyNotification _reply = new CATReplyNotification();
        private string _title;
        private string _details;
        private int _severity;

        public CATAskBox(CATSession session, string name) : base(session, name) { }

        public virtual void setTitle(string title) { _title = title; }
        public virtual void setDetails(string details) { _details = details; }
        public virtual void setSeverity(int severity) { _severity = severity; }
        public virtual string getTitle() { return _title; }
        public virtual string getDetails() { return _details; }
        public virtual CATReplyNotification getReplyNotification() { return _reply; }

        /** The user's answer (0: no), sent to the callbacks on the reply notification. */
        public virtual void reply(int reply)
        {
            System.Console.WriteLine("[CATJDialog] ask box \"" + _title + "\" (" + _details + ") answered " + reply);
            _reply.setReply(reply);
            sendNotification(_reply);
        }
    }
}
