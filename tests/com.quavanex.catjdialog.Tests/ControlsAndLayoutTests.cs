/*
 * Exercises catjdialog controls, containers, command containers and the grid layout through a
 * TestPortal whose views and message catalogs come from the resources built by Portal. Tests
 * activate a view by name, then either call widget methods directly or send text requests and
 * check the screen dump they return. Views name their controllers by class. WidgetListener stores
 * each new instance in Last, so after activating a view with that controller a test picks it up
 * from there and compares its Calls, in order, with the expected notifications. The _internal*
 * calls feed a notification list, so a test can see what a change would queue.
 */
using System;
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using Xunit;
using GC = com.quavanex.catjdialog.GC;

namespace Tests010
{
    /// <summary> Records each notification by the name the framework binds it under (or a toolbar command). </summary>
    public class WidgetListener
    {
        /// <summary>
        /// One entry per notification: the dialog name, a space, then the bound notification name,
        /// the toolbar command or the notification's text.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Every construction replaces it, so tests read it right after the activation or
        /// addCommand that created the controller; a later new WidgetListener() also takes this
        /// slot.
        /// </summary>
        public static WidgetListener Last;
        public WidgetListener() { Last = this; }

        public void on(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            string what = iNotification is CATToolbarCommandNotification ? ((CATToolbarCommandNotification)iNotification).getCommand() : iNotification.ToString();
            // Finds which of the dialog's notifications this object is by comparing identity with
            // the property name + "Notification", so a button press is recorded as "Go
            // ButtonActivated" rather than as the object's text. With a null dialog there is
            // nothing to search and no name prefix.
            foreach (string name in iDialog == null ? new string[0] : iDialog.getNotifications())
                if (iDialog.getProperty(name + "Notification") == iNotification) what = name;
            Calls.Add((iDialog == null ? "" : iDialog.getName() + " ") + what);
        }
    }

    /// <summary> A user dialog whose view is a dialog box with a toolbar. </summary>
    public class ToolDialog : CATUserDialog
    {
        /// <summary>
        /// The name passed on selects the ToolDialog.XMLDlg view, a style-3 dialog box whose
        /// toolbar holds Print.
        /// </summary>
        public ToolDialog(CATDialog iParent, string iName) : base(iParent, iName, "ToolDialog") { }
    }

    /// <summary> Turns the wizard's pages on its Next and Previous buttons. </summary>
    public class StepsController
    {
        /// <summary>
        /// Must refer to the Steps wizard of the Steps view before either handler runs; that view
        /// binds Next to onNext and Previous to onPrevious.
        /// </summary>
        public CATWizard _Steps;
        public void onNext(CATDialog iDialog, CATNotification iNotification, object iData) { _Steps.moveNext(); }
        public void onPrevious(CATDialog iDialog, CATNotification iNotification, object iData) { _Steps.movePrevious(); }
    }

    /// <summary> Keeps the card a card container shows when it tells of a change. </summary>
    public class CardReader
    {
        public readonly List<string> Cards = new List<string>();
        /// <summary>
        /// Assumes every callback comes from a card container, and records the card that is current
        /// at the time of the call.
        /// </summary>
        public void on(CATDialog iDialog, CATNotification iNotification, object iData) { Cards.Add(((CATCardContainer)iDialog).getCurrentCard()); }
    }

    /// <summary> Sizes widgets by name: A 30x10, B 20x10, others 100x20. </summary>
    public class NameSizer : CATIDialogSizer
    {
        public CATSize getSize(object iDialog)
        {
            string name = ((CATDialog)iDialog).getName();
            // In the grid test these give A 30x10, B 20x10 and C 100x20.
            return name == "A" ? new CATSize(30, 10) : name == "B" ? new CATSize(20, 10) : new CATSize(100, 20);
        }
    }

    public class ControlsAndLayoutTests
    {
        /// <summary>
        /// Only Go, More, Check, the two radio buttons and Size bind "on", so SetText and
        /// SetInputValue leave Calls unchanged. Plain asks for an image and no text; Notes asks for
        /// an image, which LongText does not take.
        /// </summary>
        private const string Controls =
            "<Frame Name=\"Controls\" Controller=\"Tests010.WidgetListener\">" +
            "<Button Name=\"Go\" ButtonActivated=\"on\"/><Link Name=\"More\" Navigate=\"on\"/><TextField Name=\"Text\"/>" +
            "<CheckBox Name=\"Check\" StateChanged=\"on\"/>" +
            "<RadioButton Name=\"Red\" Group=\"Colour\" State=\"true\" StateChanged=\"on\"/><RadioButton Name=\"Blue\" Group=\"Colour\" StateChanged=\"on\"/>" +
            "<ComboBox Name=\"Size\" ComboActivated=\"on\"><Item Title=\"Small\"/><Item Title=\"Large\"/></ComboBox>" +
            "<DateEditor Name=\"Day\"/><Label Name=\"Plain\" hasText=\"false\" hasImage=\"true\"/><LongText Name=\"Notes\" hasImage=\"true\"/></Frame>";

        /// <summary>
        /// Every container binds its notifications to "on". The dialog box also gets a Copy,Paste
        /// toolbar, and the J13 test finds its default button to be Apply; the toolbar offers Open
        /// and Save.
        /// </summary>
        private const string Form =
            "<Frame Name=\"Form\" Controller=\"Tests010.WidgetListener\">" +
            "<TabPage Name=\"Tabs\" TabActivated=\"on\"><Frame Name=\"General\"/><Frame Name=\"Advanced\"/></TabPage>" +
            "<DialogBox Name=\"Box\" Style=\"2\" OK=\"on\" CANCEL=\"on\" APPLY=\"on\" CLOSE=\"on\" DefaultButton=\"3\"" +
            " ToolbarModelURL=\"com.quavanex.catjdialog.CATSimpleMenuModel@Copy,Paste\"/>" +
            "<Wizard Name=\"Steps\" Previous=\"on\" Next=\"on\" Cancel=\"on\"><Frame Name=\"One\"/><Frame Name=\"Two\"/><Frame Name=\"Three\"/></Wizard>" +
            "<Toolbar Name=\"Tools\" ModelURL=\"com.quavanex.catjdialog.CATSimpleMenuModel@Open,Save\"/><Browser Name=\"Web\"/>" +
            "<CardContainer Name=\"Cards\" CurrentCardChanged=\"on\"><Label Name=\"First\"/><Label Name=\"Second\"/></CardContainer></Frame>";

        /// <summary>
        /// Each call writes a fresh resource set. Size.menu.Large feeds the "menu" translator,
        /// while Tabs.Advanced.Title and Tools.Open rename a tab and a toolbar item. In Grid, A and
        /// B sit in columns 1 and 2 of row 0 with B right-aligned, and C spans both columns of row
        /// 1, filling horizontally. Column 2 weighs twice column 1, and only row 1 has a weight.
        /// </summary>
        private static TestPortal Portal()
        {
            return new TestPortal(new Dictionary<string, string> {
                { "dialog/Controls.XMLDlg", Controls },
                { "msgcatalog/Controls.properties", "Plain.Image=plain.gif\nSize.menu.Large=Big" },
                { "dialog/Form.XMLDlg", Form },
                { "msgcatalog/Form.properties", "Tabs.Advanced.Title=More settings\nTools.Open=Open file" },
                { "dialog/Grid.XMLDlg", "<Frame Name=\"Grid\"><Label Name=\"A\"/><Label Name=\"B\"/><Label Name=\"C\"/>" +
                    "<GC Name=\"A\" X=\"1\" Y=\"0\"/><GC Name=\"B\" X=\"2\" Y=\"0\" A=\"R\"/><GC Name=\"C\" X=\"1\" Y=\"1\" W=\"2\" J=\"H\"/>" +
                    "<Column X=\"1\" W=\"1\"/><Column X=\"2\" W=\"2\"/><Row Y=\"1\" W=\"1\"/></Frame>" },
                { "dialog/Steps.XMLDlg", "<Frame Name=\"Steps\" Controller=\"Tests010.StepsController\"><Wizard Name=\"Steps\" Previous=\"onPrevious\" Next=\"onNext\">" +
                    "<Frame Name=\"One\"/><Frame Name=\"Two\"/><Frame Name=\"Three\"/></Wizard><CardContainer Name=\"Cards\"><Label Name=\"First\"/><Label Name=\"Second\"/></CardContainer></Frame>" },
                { "dialog/BoxView.XMLDlg", "<DialogBox Name=\"BoxView\" Controller=\"Tests010.WidgetListener\" CANCEL=\"on\" CLOSE=\"on\"/>" },
                { "dialog/ToolDialog.XMLDlg", "<DialogBox Style=\"3\" ToolbarModelURL=\"com.quavanex.catjdialog.CATSimpleMenuModel@Print\"/>" } });
        }

        [Fact]
        public void J12_ControlsQueueTheirNotificationsAndShowTheirNewState()
        {
            TestPortal portal = Portal();
            CATDialog controls = portal.getWindow().activate("Controls", null);
            // Activation built the view's controller, so Last is its WidgetListener.
            WidgetListener listener = WidgetListener.Last;
            portal.request("/Root0/Controls/Go Activate");
            portal.request("/Root0/Controls/More Navigate");
            portal.request("/Root0/Controls/Text SetText hello");
            portal.request("/Root0/Controls/Check SetState true");
            portal.request("/Root0/Controls/Blue SetState true");
            portal.request("/Root0/Controls/Size SetSelection Large");
            // The screen from the last request shows the state that all earlier requests left.
            string screen = portal.request("/Root0/Controls/Day SetInputValue 3/14/2024");
            // Red turning off queues no call of its own; only the button the client set is
            // recorded.
            Assert.Equal(new[] { "Go ButtonActivated", "More Navigate", "Check StateChanged", "Blue StateChanged", "Size ComboActivated" }, listener.Calls);
            Assert.Contains("/Text (CATTextField) Text=\"hello\"", screen);
            Assert.Contains("/Red (CATRadioButton) Title=\"Red\" State=false", screen);
            Assert.Contains("/Blue (CATRadioButton) Title=\"Blue\" State=true", screen);
            Assert.Contains("ItemList=[\"Small\",\"Large\"] Selection=\"Large\"", screen);
            CATDateEditor day = (CATDateEditor)controls.getChild("Day");
            // With no locale set the editor uses M/d/yyyy, so 3/14/2024 is read as 14 March 2024.
            Assert.Equal("M/d/yyyy", day.getFormat());
            Assert.Equal(new CATDate(new java.text.SimpleDateFormat("yyyy-MM-dd").parse("2024-03-14")), day.getDate());
            Assert.Contains("/Day (CATDateEditor) Format=\"M/d/yyyy\" Date=\"" + day.getDate().getDate() + "\"", screen);
        }

        [Fact]
        public void RadioGroupKeepsOneButtonOnAndOnlyClientChangesAreQueued()
        {
            TestPortal portal = Portal();
            CATDialog controls = portal.getWindow().activate("Controls", null);
            CATRadioButton red = (CATRadioButton)controls.getChild("Red"), blue = (CATRadioButton)controls.getChild("Blue");
            Assert.Same(red.getGroup(), blue.getGroup());
            // State="true" in the view makes Red the group's initial selection.
            Assert.Same(red, red.getGroup().getSelection());
            WidgetListener group = new WidgetListener();
            red.getGroup().addCallback(red.getGroup().getSelectionNotification(), group, "on", null);
            // A change made from code: the group turns Red off and reports its new selection
            // exactly once.
            blue.setState(true);
            Assert.False(red.getState());
            Assert.Same(blue, red.getGroup().getSelection());
            Assert.Single(group.Calls);
            CATNotificationList list = new CATNotificationList();
            // Blue is already on, so nothing changes and false is returned.
            Assert.False(blue._internalSetState(list, true));
            // Switching Red on turns Blue off and adds one entry to the list.
            Assert.True(red._internalSetState(list, true));
            Assert.False(blue.getState());
            Assert.Equal(1, list.size());
        }

        [Fact]
        public void ComboSelectionFollowsItemChangesAndTranslatorReadsPrefixedKeys()
        {
            TestPortal portal = Portal();
            CATComboBox size = (CATComboBox)portal.getWindow().activate("Controls", null).getChild("Size");
            // With no stated selection, the combo starts on its first item.
            Assert.Equal("Small", size.getSelection());
            // Removing the selected item moves the selection to the item now at index 0.
            size.removeItem(0);
            Assert.Equal("Large", size.getSelection());
            // Inserting before the selection keeps Large selected and shifts its index from 0 to
            // 1.
            size.insertItem("Tiny", 0);
            Assert.Equal(1, size.getSelectionIndex());
            // Setting the current selection again, or null, changes nothing and reports false.
            Assert.False(size._internalSetSelection(new CATNotificationList(), "Large"));
            Assert.False(size._internalSetSelection(new CATNotificationList(), null));
            // An empty item list leaves no selection; the next added item becomes selected.
            size.setItems(new string[0]);
            Assert.Null(size.getSelection());
            size.addItem("Large");
            Assert.Equal("Large", size.getSelection());
            // The "menu" prefix makes the key Size.menu.Large, found as Big in
            // Controls.properties; a key with no entry, like Huge, comes back unchanged.
            size.setItemTranslator(new CATSimpleTranslator("menu"));
            Assert.Equal("Big", size.getItemTranslator().translate(size, "Large"));
            Assert.Equal("Huge", size.getItemTranslator().translate(size, "Huge"));
        }

        [Fact]
        public void ComboKeepsItsSavedItemsAndDropsAnEqualSelectionAndCardsTellTheNewCardOnce()
        {
            TestPortal portal = Portal();
            CATComboBox size = (CATComboBox)portal.getWindow().activate("Controls", null).getChild("Size");
            // A separate string instance equal to "Small" still removes the item.
            size.removeItem(new string("Small".ToCharArray()));
            Assert.Equal("Large", size.getSelection());
            // Restoring twice from the same saved state, after different additions, gives back
            // just Large both times.
            object state = size.saveState();
            size.addItem("Huge");
            size.restoreState(state);
            size.addItem("Tiny");
            size.restoreState(state);
            Assert.Equal(new[] { "Large" }, size.getItemList());
            portal.request("activate Steps");
            CATCardContainer cards = (CATCardContainer)portal.getSessionManager().getDialog("/Root0/Steps/Cards");
            CardReader reader = new CardReader();
            cards.addCallback(cards.getCurrentCardChangedNotification(), reader, "on", null);
            cards.setCurrentCard("Second");
            // Setting the card already shown sends no second notification.
            cards.setCurrentCard("Second");
            Assert.Equal(new[] { "Second" }, reader.Cards);
        }

        [Fact]
        public void SameNamedChildrenAreEachDestroyedOnceAndAParentlessWidgetTakesAParent()
        {
            CATDialog controls = Portal().getWindow().activate("Controls", null);
            // Two labels share the name Twin and one starts with no parent; each twin's destroy
            // notification is watched on its own.
            CATFrame box = new CATFrame(controls, "Box");
            CATLabel first = new CATLabel(box, "Twin"), second = new CATLabel(box, "Twin"), lone = new CATLabel(null, "Lone");
            Seen firstGone = Seen.On(first, first.getDestroyNotification()), secondGone = Seen.On(second, second.getDestroyNotification());
#pragma warning disable 612, 618
            // Attaching the parentless label makes the box its parent and lets the box find it by
            // name.
            lone._setParent(box);
#pragma warning restore 612, 618
            Assert.Same(box, lone.getParent());
            Assert.Same(lone, box.getChild("Lone"));
            // Destroying the box destroys each twin exactly once, despite the shared name.
            box.requestDestruction();
            Assert.Single(firstGone.Log);
            Assert.Single(secondGone.Log);
        }

        [Fact]
        public void DateEditorParsesStrictlyInTheLocalePatternAndKeepsTheLastDateOnError()
        {
            TestPortal portal = Portal();
            // The locale is set before activation, so the editor takes the German pattern
            // dd.MM.yyyy.
            portal.getSession().setLocale("de_DE");
            CATDateEditor day = (CATDateEditor)portal.getWindow().activate("Controls", null).getChild("Day");
            Assert.Equal("dd.MM.yyyy", day.getFormat());
            CATNotificationList list = new CATNotificationList();
            // Spaces around the input are accepted.
            day._internalSetInputValue(list, " 14.03.2024 ");
            CATDate march = day.getDate();
            Assert.True(day.isInputValid());
            // 31 February does not exist, so parsing fails: the input is marked invalid and the
            // same date object as before stays.
            day._internalSetInputValue(list, "31.02.2024");
            Assert.False(day.isInputValid());
            Assert.Same(march, day.getDate());
            // Empty input is valid and clears the date. None of these three inputs queued a
            // notification.
            day._internalSetInputValue(list, "");
            Assert.True(day.isInputValid());
            Assert.Null(day.getDate());
            Assert.Equal(0, list.size());
            // The parentheses around the format are dropped for editing, so (yyyy/MM/dd) becomes
            // yyyy/MM/dd.
            day.setFormat("(yyyy/MM/dd)");
            Assert.Equal("yyyy/MM/dd", day.getEditFormat());
            day._internalSetInputValue(list, "2024/03/14");
            // Equal but not the same instance: the new parse gives an equal date.
            Assert.Equal(march, day.getDate());
        }

        [Fact]
        public void LabelFlagsChooseTitleAndImageAndLongTextHasNoImage()
        {
            CATDialog controls = Portal().getWindow().activate("Controls", null);
            CATLabel plain = (CATLabel)controls.getChild("Plain");
            // hasText="false" leaves an empty title, and the image comes from Plain.Image in the
            // catalog.
            Assert.Equal("", plain.getTitle());
            Assert.Equal("plain.gif", plain.getImage());
            CATLabel notes = (CATLabel)controls.getChild("Notes");
            // With no title given, the title is the name; hasImage on a LongText is ignored.
            Assert.Equal("Notes", notes.getTitle());
            Assert.False(notes.hasImage());
            Assert.Null(notes.getImage());
        }

        [Fact]
        public void J13_ContainersDialogBoxButtonsAndToolbarsSendTheirOwnNotifications()
        {
            TestPortal portal = Portal();
            CATDialog form = portal.getWindow().activate("Form", null);
            WidgetListener listener = WidgetListener.Last;
            CATDialogBox box = (CATDialogBox)form.getChild("Box");
            // The toolbar notifications are not bound in the view, so the listener is added here
            // by hand.
            box.addCallback(box.getToolbarNotification(), listener, "on", null);
            CATToolbar tools = (CATToolbar)form.getChild("Tools");
            tools.addCallback(tools.getCommandNotification(), listener, "on", null);
            // Only the selected tab page is dumped.
            string screen = portal.request("/Root0/Form/Tabs SetSelection Advanced");
            Assert.Contains("/Root0/Form/Tabs (CATTabPage) Selection=\"Advanced\"\n/Root0/Form/Tabs/Advanced (CATFrame)\n", screen);
            Assert.DoesNotContain("/General", screen);
            // The tab title comes from Tabs.Advanced.Title.
            Assert.Equal("More settings", ((CATTabPage)form.getChild("Tabs")).getTabTitle("Advanced"));
            portal.request("/Root0/Form/Box/ButtonArea/Apply Activate");
            portal.request("/Root0/Form/Box/ButtonArea/OK Activate");
            portal.request("/Root0/Form/Box/ButtonArea/Cancel Activate");
            // ClickCLOSE is recorded as CLOSE, and the toolbar command is recorded by its own
            // name, Copy.
            portal.request("/Root0/Form/Box ClickCLOSE");
            portal.request("/Root0/Form/Box ActivateToolbar Copy");
            // The wizard's own buttons live in PrivateButtonArea.
            portal.request("/Root0/Form/Steps/PrivateButtonArea/Next Activate");
            portal.request("/Root0/Form/Steps/PrivateButtonArea/Previous Activate");
            portal.request("/Root0/Form/Tools Activate Save");
            CATCardContainer cards = (CATCardContainer)form.getChild("Cards");
            cards.setCurrentCard("Second");
            Assert.Equal("Second", cards.getCurrentCard());
            Assert.Equal(new[] { "Tabs TabActivated", "Box APPLY", "Box OK", "Box CANCEL", "Box CLOSE", "Box Copy", "Steps Next", "Steps Previous", "Tools Save", "Cards CurrentCardChanged" }, listener.Calls);
            // The default button set in the view is the Apply button.
            Assert.Same(box.getButtons().getChild("Apply"), box.getDefaultButton());
            // Open has a catalog label; Paste has none and keeps its command name.
            Assert.Equal("Open file", tools.getModel().getItemLabel("Open", null));
            Assert.Equal("Paste", box.getToolbar().getItemLabel("Paste", null));
        }

        [Fact]
        public void GridLayoutOfTheFrameSizesCellsByContentAndSpreadsSpaceByWeight()
        {
            CATFrame grid = (CATFrame)Portal().getWindow().activate("Grid", null);
            object[] kids = { grid.getChild("A"), grid.getChild("B"), grid.getChild("C") };
            GC[] gcs = Array.ConvertAll(kids, k => grid.getConstraints(((CATDialog)k).getName()));
            // Column widths start at A 30 and B 20. C's 100 − 54 = 46 splits 15 to column 1 and 31
            // to column 2, giving 45 + 4 + 51 = 100. The height is row 0's 10 + 2 + row 1's 20 =
            // 32, so 4 and 2 are the column and row gaps.
            NameSizer sizer = new NameSizer();
            // C spans both columns: its 100 minus A+B+spacing (54) goes 1:2 by weight, the rounding to the last.
            Assert.Equal("CATSize(100,32)", CATGridLayout.getMinimumSize(kids, gcs, grid.getColumnW(), grid.getRowW(), sizer, 4, 2).ToString());
            // At 130x40 the extra width of 30 splits into 10 and 20, so the columns become 45 + 10
            // = 55 and 51 + 20 = 71; the spare height of 8 all goes to row 1, making 20 + 8 = 28.
            CATRect[] rects = CATGridLayout.layout(new CATSize(130, 40), kids, gcs, grid.getColumnW(), grid.getRowW(), sizer, 4, 2);
            // Extra 30 x 8 goes to columns 1:2 and to row 1; A left, B right, C filled and centred vertically.
            Assert.Equal("CATRect(0,0,30,10) CATRect(110,0,20,10) CATRect(0,16,130,20)", string.Join(" ", (object[])rects));
            CATGrid cells = CATGridLayout.buildGrid(new CATSize(130, 40), kids, gcs, grid.getColumnW(), grid.getRowW(), sizer, 4, 2, null);
            Assert.Equal(new[] { 1, 2, 0, 1 }, new[] { cells.getFirstColumn(), cells.getLastColumn(), cells.getFirstRow(), cells.getLastRow() });
            Assert.Equal(new[] { 55, 71, 10, 28 }, new[] { cells.getColumnWidth(1), cells.getColumnWidth(2), cells.getRowHeight(0), cells.getRowHeight(1) });
            // Column 2 of row 1 returns C because its span covers that cell.
            Assert.Same(kids[2], cells.getComponent(2, 1));
            // Column 2 starts at 55 + 4 = 59 and row 1 at 10 + 2 = 12. B's right-aligned x of 110
            // is 59 + 71 − 20, and C's y of 16 is 12 + (28 − 20) / 2.
            Assert.Equal("CATRect(59,12,71,28)", cells.getPosition(2, 1).ToString());
        }

        [Fact]
        public void J13_WizardShowsOnePageAtATimeWithTheRightButtonsAndCardsTheirCurrentCard()
        {
            TestPortal portal = Portal();
            const string W = "/Root0/Steps/Steps/", B = W + "PrivateButtonArea/";
            // Only the first page and first card are shown, and page one has no Previous button.
            string screen = portal.request("activate Steps");
            Assert.Contains(W + "One (CATFrame)\n", screen);
            Assert.DoesNotContain(W + "Two", screen);
            Assert.DoesNotContain(B + "Previous", screen);
            Assert.Contains(B + "Next (CATButton) Title=\"Next >\"", screen);
            Assert.Contains("/Root0/Steps/Cards/First (CATLabel)", screen);
            Assert.DoesNotContain("/Cards/Second", screen);
            // Next is bound to onNext, which moves the wizard on.
            portal.request(B + "Next Activate");
            screen = portal.request(B + "Next Activate");
            Assert.Contains(W + "Three (CATFrame)\n", screen);
            Assert.DoesNotContain(W + "One", screen);
            Assert.Contains(B + "Previous (CATButton) Title=\"< Previous\"", screen);
            // On the last page Next reads Finish, and pressing it again stays on Three.
            Assert.Contains(B + "Next (CATButton) Title=\"Finish\"", screen);
            Assert.Contains(W + "Three (CATFrame)\n", portal.request(B + "Next Activate"));
            // Going back to Two restores the Next > title.
            screen = portal.request(B + "Previous Activate");
            Assert.Contains(W + "Two (CATFrame)\n", screen);
            Assert.Contains(B + "Next (CATButton) Title=\"Next >\"", screen);
            ((CATCardContainer)portal.getSessionManager().getDialog("/Root0/Steps/Cards")).setCurrentCard("Second");
            // An empty request returns the current screen without performing an action.
            Assert.DoesNotContain("/Cards/First", portal.request(""));
        }

        [Fact]
        public void StyleRebuildsTheButtonRowAndClosingACommandPrefersCloseOverCancel()
        {
            TestPortal portal = Portal();
            CATDialogBox box = (CATDialogBox)portal.getWindow().activate("Form", null).getChild("Box");
            // Changing the style rebuilds the buttons. Close alone leaves no default button,
            // although Apply was the default before.
            box.setStyle(CATDialogBox.CLOSE);
            Assert.Equal(new[] { "Close" }, Names(box.getButtons()));
            Assert.Null(box.getDefaultButton());
            box.setStyle(CATDialogBox.OKCANCEL);
            Assert.Equal(new[] { "OK", "Cancel" }, Names(box.getButtons()));

            CATStaticCommandContainer cmds = new CATStaticCommandContainer(portal.getWindow(), "Cmds");
            // BoxView's controller is a new WidgetListener, read from Last.
            CATDialogBox view = (CATDialogBox)cmds.addCommand("BoxView", null);
            WidgetListener listener = WidgetListener.Last;
            // With CLOSE bound, closing the command sends CLOSE and removes the command.
            portal.request("/Root0/Cmds CloseCommand BoxView");
            Assert.Equal(new[] { "BoxView CLOSE" }, listener.Calls);
            Assert.Null(cmds.getChild("BoxView"));
            view = (CATDialogBox)cmds.addCommand("BoxView", null);
            // Last is now the second command's controller; without its CLOSE callback, closing
            // falls back to CANCEL.
            view.removeCallback(view.getCLOSENotification(), WidgetListener.Last, "on", null);
            portal.request("/Root0/Cmds CloseCommand BoxView");
            Assert.Equal(new[] { "BoxView CANCEL" }, WidgetListener.Last.Calls);
        }

        [Fact]
        public void ToolbarModelUrlDecodesItsArgumentsAndABadUrlKeepsTheModel()
        {
            CATToolbar tools = (CATToolbar)Portal().getWindow().activate("Form", null).getChild("Tools");
            // The arguments hold the comma, @ and % that the URL uses itself, and the model still
            // receives them intact.
            string url = CATPrivate.makeModelUrl("com.quavanex.catjdialog.CATSimpleMenuModel", new[] { "Save,As", "a@b%c" });
            tools.setModelURL(url);
            Assert.Equal(url, tools.getModelURL());
            Assert.Equal(new[] { "Save,As", "a@b%c" }, Items(tools.getModel()));
            // An unknown model class clears the URL but leaves the current model and its items.
            tools.setModelURL("com.quavanex.catjdialog.NoSuchModel@x");
            Assert.Null(tools.getModelURL());
            Assert.Equal(new[] { "Save,As", "a@b%c" }, Items(tools.getModel()));
        }

        [Fact]
        public void BrowserAndUserDialogShowAndForwardToTheirParts()
        {
            TestPortal portal = Portal();
            CATBrowser web = (CATBrowser)portal.getWindow().activate("Form", null).getChild("Web");
            // A browser starts with Help, Settings and Exit.
            Assert.Equal(new[] { "Help", "Settings", "Exit" }, Items(web));
            web.setURL("http://localhost/");
            // Showing a view inside the browser clears its URL.
            CATDialog grid = web.activate("Grid", null);
            Assert.Null(web.getURL());
            Assert.True(web.isChildDisplayed(grid));
            web.setSystemToolbarVisible(false);
            // The hidden system toolbar is left out of the dump.
            Assert.DoesNotContain("/Web/SystemToolbar/SystemToolbar", portal.request(""));

            // stack creates the dialog from its class; its first child is the dialog box from its
            // view.
            ToolDialog tool = (ToolDialog)portal.getWindow().stack(java.lang.Class.FromType(typeof(ToolDialog)), null);
            CATDialogBox box = (CATDialogBox)tool.getFirstChild();
            Assert.Same(box.getButtons(), tool.getCmdButtons());
            Assert.Equal(new[] { "Print" }, Items(tool.getToolbar()));
            WidgetListener listener = new WidgetListener();
            // The callback sits on the box with the tool's toolbar notification, and the entry is
            // recorded under the name ToolDialog.
            box.addCallback(tool.getToolbarNotification(), listener, "on", null);
            portal.request("/Root0/ToolDialog ActivateToolbar Print");
            Assert.Equal(new[] { "ToolDialog Print" }, listener.Calls);
        }

        /// <summary>
        /// Collects the names of the direct children in enumeration order; Items does the same for
        /// model items, passing null arguments.
        /// </summary>
        private static string[] Names(CATDialog iParent)
        {
            List<string> names = new List<string>();
            java.util.Enumeration e = iParent.getChildren();
            while (e.hasMoreElements()) names.Add(((CATDialog)e.nextElement()).getName());
            return names.ToArray();
        }

        private static string[] Items(CATMenuModel iModel)
        {
            List<string> items = new List<string>();
            java.util.Enumeration e = iModel.getItems(null, null);
            while (e.hasMoreElements()) items.Add((string)e.nextElement());
            return items.ToArray();
        }
    }
}
