// Stand-in for the generic web-service client types: com.quavanex.pprgenericws.IPPRGenericServices2 (the repository service's operations).
using com.quavanex.catjwsinfra;
using com.quavanex.catjwsinfra.catjwsitype;

namespace com.quavanex.pprgenericws
{
    public interface IPPRGenericServices2
    {
        Status login(UserNamePassword iCredentials, SessionTokenHolder oToken);
        Status getObject(SessionToken iToken, Identifier iObject, SelectClause iSelect, ReplicaHolder oResult);
        Status getObjects(SessionToken iToken, Identifier[] iObjects, SelectClause iSelect, ReplicaHolder oResult);
        Status getPackagesDefinition(SessionToken iToken, PackageDefinitionArrayHolder oPackages);
        Status getClassesShortDefinition(SessionToken iToken, PackageIdentifier[] iPackages, ClassIdentifierArrayHolder oClasses);
        Status getAttributesDefinition(SessionToken iToken, ClassIdentifier iClass, ClassIdentifier[] iOtherClasses, ModeClause iMode, ReplicaHolder oResult);
        Status expandObject(SessionToken iToken, Identifier iObject, string iRelation, DirEnum iDirection, SelectExpression iFilter, int iLevels, ReplicaHolder oResult);
        Status getDocumentStream1(SessionToken iToken, Identifier iObject, MimeInfoHolder ioMime, ReplicaHolder oResult);
        Status getDocumentURL(SessionToken iToken, Identifier iObject, StringHolder oURL);
    }
}
