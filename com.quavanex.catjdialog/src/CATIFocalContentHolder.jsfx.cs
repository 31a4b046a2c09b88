/*
 * Declares one contract for objects that expose a focal CATFrame area.
 */
namespace com.quavanex.catjdialog
{
[com.ms.vjsharp.cor.JavaInterface]
public interface CATIFocalContentHolder
{
    com.quavanex.catjdialog.CATFrame getFocalArea();
} /* com.quavanex.catjdialog.CATIFocalContentHolder */
}
