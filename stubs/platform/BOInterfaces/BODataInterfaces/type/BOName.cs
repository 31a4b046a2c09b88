// Stand-in for the BO engine's object name: com.quavanex.BOInterfaces.BODataInterfaces.type.BOName (the name a process definition gives a step or process).
namespace com.quavanex.BOInterfaces.BODataInterfaces.type
{
    public class BOName
    {
        private readonly string _name;
        public BOName(string iName) { _name = iName; }
        public virtual string getName() { return _name; }
    }
}
