// Stand-in for the BO engine's identifier: com.quavanex.BOInterfaces.BODataInterfaces.type.BOuid (names a BO, an attribute or a resource).
namespace com.quavanex.BOInterfaces.BODataInterfaces.type
{
    public interface BOuid
    {
        string getAsString();
    }
}
