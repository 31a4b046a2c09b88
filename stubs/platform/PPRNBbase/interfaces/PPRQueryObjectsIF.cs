// Stand-in for the platform's query result page: com.quavanex.PPRNBbase.interfaces.PPRQueryObjectsIF (the objects' ids in order and their attribute values).
namespace com.quavanex.PPRNBbase.interfaces
{
    public interface PPRQueryObjectsIF
    {
        int getObjectsCount();
        string getObjectID(int i);
        object getObjectAttributeValue(string iObjectID, string iAttribute);
    }
}
