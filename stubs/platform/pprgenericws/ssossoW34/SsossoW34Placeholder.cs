// Stand-in for the generic web service's namespace com.quavanex.pprgenericws.ssossoW34: 005 imports it and names nothing from it; this empty type lets the import compile.
namespace com.quavanex.pprgenericws.ssossoW34
{
    internal class SsossoW34Placeholder { }
}
