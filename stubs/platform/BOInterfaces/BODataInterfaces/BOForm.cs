// Stand-in for the BO engine's form: com.quavanex.BOInterfaces.BODataInterfaces.BOForm (a step object that hands the runner its renderer).
namespace com.quavanex.BOInterfaces.BODataInterfaces
{
    public interface BOForm : BOObject
    {
        BORenderer getRenderer();
    }
}
