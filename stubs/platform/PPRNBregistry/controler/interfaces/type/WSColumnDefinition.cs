// Stand-in for the platform's result-set column: com.quavanex.PPRNBregistry.controler.interfaces.type.WSColumnDefinition (name and type code).
namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    public class WSColumnDefinition
    {
        private readonly string _name;
        private readonly int _type;

        public WSColumnDefinition(string iName, int iType) { _name = iName; _type = iType; }

        public virtual string getName() { return _name; }
        // Column type code: 0 text, 1 Integer, 10 Date, 11 person.
        public virtual int getType() { return _type; }
    }
}
