/*
 * Tests the workspace utilities against temporary install folders. TestInstall writes property and
 * message-catalog files under resources, and its session exposes them along the install path. A
 * local SmtpServer records the mails ENOVMailLauncher sends so their headers and body can be
 * checked. Other tests cover Base64-wrapped zip blobs, '&'-joined parameter strings, GUIDs,
 * selection flags held per name, and PortalUID tree helpers.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using com.quavanex.catjsystem;
using com.quavanex.enovcollaborativeworkspace.enovcwsutils;
using com.quavanex.PPRNBbase.uid;
using java.util;
using Xunit;

namespace Tests001
{
    public class EnovUtilsTests
    {
        /// <summary>
        /// Builds a java.util.Vector, the collection the utilities take and return; its ToString
        /// prints the "[a, b]" form the assertions compare.
        /// </summary>
        private static Vector V(params string[] iItems)
        {
            Vector v = new Vector();
            foreach (string s in iItems) v.addElement(s);
            return v;
        }

        /// <summary>
        /// Drains a Java input stream into bytes so that decoded blobs can be compared with
        /// Content.
        /// </summary>
        private static byte[] Read(java.io.InputStream iStream)
        {
            MemoryStream m = new MemoryStream();
            iStream.ToStream().CopyTo(m);
            return m.ToArray();
        }

        [Fact]
        public void J28_MailToTwoRecipientsIsReceivedAndARefusedRecipientStopsTheSend()
        {
            TestInstall install = new TestInstall();
            // A local SMTP server whose received messages are recorded; the using block disposes
            // it.
            using (SmtpServer smtp = new SmtpServer(install.Dir))
            {
                // Points the mail settings at the local server and its port.
                install.Write("resources/properties/ENOVMail.properties", "Server=127.0.0.1\nServerPort=" + smtp.Port + "\n");
                // Recipients, body lines and subject are passed in that order; the checks below
                // expect subject Favorites and the body lines joined with newlines.
                Assert.True(new ENOVMailLauncher(V("ann@example.org", "bob@example.org"), V("Favorites changed:", "Design review"), "Favorites", install.Session()).sendMail());
                // The server refuses the malformed address (553): no data is sent, so only the first mail arrives.
                Assert.False(new ENOVMailLauncher(V("ann@example.org", "bad@@example.org", "bob@example.org"), V("Never sent"), "Refused", install.Session()).sendMail());
                // Exactly one message means the refused send delivered nothing.
                string mail = Assert.Single(smtp.Messages());
                string[] lines = mail.Split('\n');
                Assert.Contains("Subject: Favorites", lines);
                Assert.Contains("X-MailFrom: FAVORITES_INFO", lines);
                Assert.Contains("X-RcptTo: ann@example.org, bob@example.org", lines);
                // The Date header must use the day, date, time and numeric zone offset layout of
                // mail headers.
                Assert.Matches(@"\nDate: \w{3}, \d{2} \w{3} \d{4} \d{2}:\d{2}:\d{2} [+-]\d{4}\n", mail);
                Assert.EndsWith("\n\nFavorites changed:\nDesign review\n", mail);
            }
        }

        /// <summary>
        /// 600 bytes of i*7 truncated to a byte; for example i=40 gives 280, stored as 24.
        /// </summary>
        private static readonly byte[] Content = Enumerable.Range(0, 600).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>
        /// Zips Content as the single entry "blob.bin" and returns the archive as Base64. leaveOpen
        /// keeps the MemoryStream readable after the archive is disposed, which is when the archive
        /// is finished.
        /// </summary>
        private static string ZipBase64()
        {
            MemoryStream zip = new MemoryStream();
            using (ZipArchive z = new ZipArchive(zip, ZipArchiveMode.Create, true))
                using (Stream e = z.CreateEntry("blob.bin").Open())
                    e.Write(Content);
            return Convert.ToBase64String(zip.ToArray());
        }

        [Fact]
        public void J29_DoublyEncodedZipIsDecodedToItsBytes()
        {
            // Base64 of the Base64 text's ASCII bytes: the doubly encoded form that
            // Decode_in_FileInputStream must unwrap twice before unzipping.
            string twice = Convert.ToBase64String(Encoding.ASCII.GetBytes(ZipBase64()));
            Assert.Equal(Content, Read(new ENOVBLOBUtil(false).Decode_in_FileInputStream(twice)));
        }

        [Fact]
        public void J30_ParametersPropertyGuidsSelectedItemsAndPortalUids()
        {
            // makeVector splits on '&' and makeString joins with '&'.
            Assert.Equal("[ws, doc, 3]", ENOVParamManager.makeVector("ws&doc&3").ToString());
            Assert.Equal("ws&doc&3", ENOVParamManager.makeString(V("ws", "doc", "3")));

            TestInstall install = new TestInstall(("resources/properties/Workspace.properties", "DefaultView = Tree\n"),
                ("resources/msgcatalog/Workspace.properties", "MyDocs=My documents\n"));
            // The key is read from resources/properties with the spaces around '=' trimmed, so
            // "DefaultView = Tree" gives "Tree".
            Assert.Equal("Tree", ENOVPropertiesUtil.getProperties(install.Session(), "Workspace.properties", "DefaultView"));

            string guid = GUIDGenerator.generate();
            // A GUID is 32 lowercase hex characters with no dashes, and two calls must differ.
            Assert.Matches("^[0-9a-f]{32}$", guid);
            Assert.NotEqual(guid, GUIDGenerator.generate());

            // Flags are kept per name across calls, so this test uses names that no other test
            // activates.
            ENOVTableItem.getObject("J30-b").activate(true);
            // getSelectedId returns the ids at the positions of active names; getSelectedIndexes
            // returns those positions.
            Assert.Equal("[id-b]", ENOVTableItem.getSelectedId(V("J30-a", "J30-b"), V("id-a", "id-b")).ToString());
            Assert.Equal("[1]", ENOVTableItem.getSelectedIndexes(V("J30-a", "J30-b")).ToString());

            PortalUID leaf = PortalUIDTreeUtils.buildNodeLeaf("ws1?Adapter=VPM", "My docs&more", true);
            // The nickname is percent-encoded (space as %20, '&' as %26) and SharedWS=1 is added
            // for the true flag.
            Assert.Equal("ws1?Adapter=VPM&Nickname=My%20docs%26more&SharedWS=1", leaf.ToString());
            // extractRealPUID removes the added display parameters and returns the uid that was
            // passed in.
            Assert.Equal("ws1?Adapter=VPM", PortalUIDTreeUtils.extractRealPUID(leaf).ToString());
            // "Sys#Workspace#MyDocs" resolves key MyDocs from msgcatalog/Workspace.properties.
            Assert.Equal("My documents", PortalUIDTreeUtils.calculateName(install.Session(), "Sys#Workspace#MyDocs"));
        }

        [Fact]
        public void RepliesFrom100To399AreAcceptedOthersStopTheSend()
        {
            // The boundaries are inclusive: 99 and 400 fail, 100 and 399 pass.
            Assert.Equal(new[] { false, true, true, false }, new[] { 99, 100, 399, 400 }.Select(ENOVMailLauncher.isReplyOk));
        }

        [Fact]
        public void BlobDecodedOnceOrTwiceMustMatchItsEncoding()
        {
            ENOVBLOBUtil util = new ENOVBLOBUtil(false);
            // One Base64 decode followed by unzipping gives back Content.
            Assert.Equal(Content, Read(util.Decode_in_FileInputStream1Time(ZipBase64())));
            // Decoding a doubly encoded blob once leaves Base64 text, which is no zip.
            Assert.Throws<java.util.zip.ZipException>(() => util.Decode_in_FileInputStream1Time(Convert.ToBase64String(Encoding.ASCII.GetBytes(ZipBase64()))));
        }

        [Fact]
        public void ParameterStringsDropEmptyParts()
        {
            // Leading, trailing and doubled separators give no empty items; an empty string gives
            // an empty vector, which joins back to "".
            Assert.Equal("[a, b]", ENOVParamManager.makeVector("&a&&b&").ToString());
            Assert.Equal("", ENOVParamManager.makeString(ENOVParamManager.makeVector("")));
        }

        [Fact]
        public void PropertyComesFromTheFirstFileAlongTheInstallPath()
        {
            TestInstall first = new TestInstall(("resources/properties/Mail.properties", "Server=first\n"));
            TestInstall second = new TestInstall(("resources/properties/Mail.properties", "Server=second\nPort=25\n"));
            // The install path lists first, then second. The first file found is used on its own,
            // so Port, which only the second file has, comes back null.
            CATSession session = first.Session(first.Dir + ";" + second.Dir);
            Assert.Equal("first", ENOVPropertiesUtil.getProperties(session, "Mail.properties", "Server"));
            Assert.Null(ENOVPropertiesUtil.getProperties(session, "Mail.properties", "Port"));
        }

        [Fact]
        public void TableItemFlagIsSharedByNameAcrossLists()
        {
            // getObject returns the same instance for the same name.
            Assert.Same(ENOVTableItem.getObject("Rule-a"), ENOVTableItem.getObject("Rule-a"));
            ENOVTableItem.getObject("Rule-a").activate(true);
            ENOVTableItem.getObject("Rule-c").activate(true);
            // Only the positions of active names are returned: Rule-a at 0 and Rule-c at 2.
            Assert.Equal("[0, 2]", ENOVTableItem.getSelectedIndexes(V("Rule-a", "Rule-b", "Rule-c")).ToString());
            ENOVTableItem.getObject("Rule-a").activate(false);
            // After Rule-a is deactivated only Rule-c's id remains.
            Assert.Equal("[id-c]", ENOVTableItem.getSelectedId(V("Rule-c", "Rule-a"), V("id-c", "id-a")).ToString());
        }

        [Fact]
        public void NodeLeafOpensTheQueryAndRealUidDropsOnlyDisplayParameters()
        {
            // Without the shared flag only Nickname is added, after a '?' because the uid had no
            // query part.
            Assert.Equal("ws2?Nickname=n", PortalUIDTreeUtils.buildNodeLeaf("ws2", "n").ToString());
            PortalUID uid = PortalUIDServices.convertToUID("ws3?Attached=1&Type=Doc&Extension=x&SharedWS=1&Nickname=y");
            // Attached, Extension, SharedWS and Nickname are dropped; Type is kept.
            Assert.Equal("ws3?Type=Doc", PortalUIDTreeUtils.extractRealPUID(uid).ToString());
            Assert.Null(PortalUIDTreeUtils.extractRealPUID(null));
        }

        [Fact]
        public void OnlySysPackageKeyNamesAreResolved()
        {
            CATSession session = new TestInstall(("resources/msgcatalog/Workspace.properties", "Plain=resolved\nNoKey=resolved\n")).Session();
            // A plain name and a Sys# name with only a key both come back unchanged, even though
            // the catalog holds both keys.
            Assert.Equal(new[] { "Plain", "Sys#NoKey" }, new[] { "Plain", "Sys#NoKey" }.Select(n => PortalUIDTreeUtils.calculateName(session, n)));
        }
    }
}
