// Stand-in for the web-service layer's out-parameter contract: com.quavanex.catjwsinfra.catjwsitype.ISessionTokenHolder (what a login fills).
namespace com.quavanex.catjwsinfra.catjwsitype
{
    public interface ISessionTokenHolder
    {
    }
}
