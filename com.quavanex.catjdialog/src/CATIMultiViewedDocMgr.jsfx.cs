/*
 * Declares one contract that reports, as a boolean, whether views are allowed.
 */
namespace com.quavanex.catjdialog
{
[com.ms.vjsharp.cor.JavaInterface]
public interface CATIMultiViewedDocMgr
{
    bool allowsViews();
} /* com.quavanex.catjdialog.CATIMultiViewedDocMgr */
}
