// Stand-in for the CATJDialog host: com.quavanex.catjdialog.CATDialog, a dialog of the portal's tree
// with its callbacks. It keeps the notifications sent to it, and prints a line for each.
namespace com.quavanex.catjdialog
{
    using System.Collections.Generic;
    using System.Reflection;
    using java.util;
    using com.quavanex.catjsystem;

    public class CATDialog
    {
        private readonly CATSession _session;
        private readonly string _name;
        private readonly Vector _children = new Vector();
        private readonly List<object[]> _callbacks = new List<object[]>();
        private readonly CATNotification _documentChanged = new CATNotification("DocumentChanged");
        private readonly Vector _sent = new Vector();
        internal string _command;
        internal string _document;

        /** A root dialog of a session. */
        public CATDialog(CATSession session, string name)
        {
            _session = session;
            _name = name;
        }

        public CATDialog(CATDialog parent, string name) : this(parent.getSession(), name)
        {
            parent._children.addElement(this);
        }

        public virtual CATSession getSession() { return _session; }

        public virtual string getName() { return _name; }

        public virtual Enumeration getChildren() { return _children.elements(); }

        public virtual CATNotification getDocumentChangedNotification() { return _documentChanged; }

        /** The notifications sent to this dialog, in order. */
        public virtual Vector getSentNotifications() { return _sent; }

        public virtual void addCallback(CATNotification notification, object listener, string methodName, object data)
        {
            _callbacks.Add(new object[] { notification, listener, methodName, data });
        }

        /** Calls listener.methodName(this, notification, data) for each callback on that notification. */
        public virtual void sendNotification(CATNotification notification)
        {
            System.Console.WriteLine("[CATJDialog] " + _name + " <- " + notification);
            _sent.addElement(notification);
            foreach (object[] cb in _callbacks.ToArray())
                if (cb[0] == notification)
                {
                    try
                    {
                        cb[1].GetType().GetMethod((string)cb[2]).Invoke(cb[1], new object[] { this, notification, cb[3] });
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
        }

        /** A child dialog of that name for the command. */
        public virtual CATDialog instanciate(string command, string name)
        {
            return new CATDialog(this, name);
        }
    }
}
