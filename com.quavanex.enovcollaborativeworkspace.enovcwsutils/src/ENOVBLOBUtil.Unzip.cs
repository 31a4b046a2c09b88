/*
 * Reads only the first entry of an in-memory zip into a new in-memory stream, copying 4096 bytes
 * at a time.
 */
using java.io;
using java.util.zip;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public partial class ENOVBLOBUtil
{
    // The bytes of the zip's first entry.
    private ByteArrayInputStream unzipIt(sbyte[] iZip) {
	ZipInputStream zip = new ZipInputStream(new ByteArrayInputStream(iZip));
	ByteArrayOutputStream bytes = new ByteArrayOutputStream();
	sbyte[] buf = new sbyte[4096];
	// Positions the stream at the first entry; any later entries are never read.
	zip.getNextEntry();
	for (int n; (n = zip.read(buf, 0, buf.Length)) != -1; )
	    bytes.write(buf, 0, n);
	zip.close();
	return new ByteArrayInputStream(bytes.toByteArray());
    }
}
}
