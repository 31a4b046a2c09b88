// Stand-in for the J# class library: java.util.EventObject.
namespace java.util
{
    public class EventObject : java.io.Serializable
    {
        protected object source;

        public EventObject(object source) { this.source = source; }

        public virtual object getSource() { return source; }
    }
}
