/*
 * Builds the menu bar from menu XML files and checks the resulting command bar controls and the
 * click route. xUnit creates the class for each test and calls Dispose afterwards, so each test
 * gets its own form, AxCommandBars and temporary folder. Execute events from the command bars go
 * to Operations.ClicEvent_Execute, and each MenuItemClickEvent is recorded in clicks as
 * "name|progId|arguments". Clicks are made through the MenuStrip found among the command bars'
 * child controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using alroTia;
using AxXtremeCommandBars;
using lorbeVio;
using Xunit;
using Xtreme = XtremeCommandBars;

namespace Menus.Tests
{
    /// <summary>
    /// The menu bar as the viewer builds it: a menu file loaded into CNetMenus, put on the command
    /// bars by Operations.CreateMenus, clicks routed back through Operations.ClicEvent_Execute.
    /// </summary>
    public class MenuTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "alroTia.Tests." + Guid.NewGuid().ToString("N"));
        private readonly Form form = new Form();
        private readonly AxCommandBars commandBars = new AxCommandBars();
        private readonly Operations operations = new Operations();
        private readonly List<string> clicks = new List<string>();

        public MenuTests()
        {
            // The tests need the install's common user path to be set.
            Assert.NotNull(Install.CommonUserPath);
            Directory.CreateDirectory(folder);
            form.Controls.Add(commandBars);
            // Routes the command bar's Execute to Operations with the clicked control, so that a
            // click reaches MenuItemClickEvent.
            commandBars.Execute += (sender, e) => operations.ClicEvent_Execute(commandBars, null, e.control);
            operations.MenuItemClickEvent = (name, progId, arguments) => clicks.Add(name + "|" + progId + "|" + arguments);
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(folder, true);
        }

        private CNetMenus LoadMenus(string fileItems)
        {
            // Writes a File menu around the given items and a fixed Help menu with one About item
            // under a fresh file name, then loads it.
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<Menus><Menu><Type>Menu</Type><Name>File</Name><Caption>&amp;File</Caption>" + fileItems + "</Menu>" +
                "<Menu><Type>Menu</Type><Name>Help</Name><Caption>&amp;Help</Caption>" +
                "<Item><Type>String</Type><Name>About</Name><Caption>About</Caption><ProgID>mp_soa_cmd_about.application</ProgID></Item></Menu></Menus>");
            var menus = new CNetMenus();
            Assert.True(menus.Load(file, false));
            return menus;
        }

        private static string Item(string name, string caption, string progId) =>
            $"<Item><Type>String</Type><Name>{name}</Name><Caption>{caption.Replace("&", "&amp;")}</Caption><ProgID>{progId}</ProgID><Action>{name.ToLower()}</Action></Item>";

        private static ToolStripItem[] FileItems(AxCommandBars commandBars)
        {
            MenuStrip strip = commandBars.Controls.OfType<MenuStrip>().Single();
            // Items[0] of the only MenuStrip is the File menu; separators are dropped so that
            // indexes count items only.
            return ((ToolStripMenuItem)strip.Items[0]).DropDownItems.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).ToArray();
        }

        [Fact]
        public void Menu_file_builds_the_menu_bar_and_a_click_raises_MenuItemClick_with_the_item()
        {
            ImageList images = null;
            CNetMenus menus = LoadMenus(Item("Open", "&Open...", "mp_soa_cmd_project.application") +
                "<Item><Type>Separator</Type></Item>" + Item("Exit", "E&xit", "mp_soa_cmd_exit.application") +
                Item("Stale", "Left over", "x.application"));

            Assert.True(operations.CreateMenus(form, commandBars, menus, ref images));

            Xtreme.MenuBar menuBar = operations.Menus.GetActiveMenuBar(commandBars);
            Assert.NotNull(menuBar);
            // The Xtreme collections are indexed from 1 here: Controls[1] is File, Controls[2] is
            // Help, and file[2] is Exit.
            Assert.Equal(new[] { "&File", "&Help" }, menuBar.Controls.Cast<Xtreme.CommandBarControl>().Select(c => c.Caption));
            // Items after Exit are removed; the separator starts a group at Exit.
            Xtreme.CommandBarControls file = ((Xtreme.CommandBarPopup)menuBar.Controls[1]).CommandBar.Controls;
            Assert.Equal(new[] { "Open", "Exit" }, file.Cast<Xtreme.CommandBarControl>().Select(c => c.Category));
            // Open and Exit get ids 50000 and 50001, while Help's About gets 50003.
            Assert.Equal(new[] { 50000, 50001 }, file.Cast<Xtreme.CommandBarControl>().Select(c => c.Id));
            Assert.True(file[2].BeginGroup);
            // The next menu's items go on numbering where the previous menu's stopped.
            Assert.Equal(new[] { 50003 }, ((Xtreme.CommandBarPopup)menuBar.Controls[2]).CommandBar.Controls.Cast<Xtreme.CommandBarControl>().Select(c => c.Id));

            // Exit comes after a separator, whose entry has no name.
            FileItems(commandBars).Last().PerformClick();
            // The click arrives as Exit's name, ProgID and lower-cased action.
            Assert.Equal(new[] { "Exit|mp_soa_cmd_exit.application|exit" }, clicks);
        }

        [Fact]
        public void Recent_files_refresh_rebuilds_the_named_popup_from_the_new_menus()
        {
            ImageList images = null;
            Assert.True(operations.CreateMenus(form, commandBars, LoadMenus(Item("Open", "&Open...", "mp_soa_cmd_project.application")), ref images));

            CNetMenus refreshed = LoadMenus(Item("Recent1", "1 a.sop5", "mp_soa_cmd_mrulist.application") + Item("Open", "&Open...", "mp_soa_cmd_project.application"));
            // Refreshing the popup named "File" replaces its items from the new menus, so Recent1
            // now comes before Open.
            Assert.True(operations.RefreshMostRecentFilesSection(commandBars, refreshed, ref images, "File", 10000));

            Assert.Equal(new[] { "1 a.sop5", "&Open..." }, FileItems(commandBars).Select(i => i.Text));
            FileItems(commandBars)[0].PerformClick();
            // The new item's click is routed like any other, with "recent1" as its arguments.
            Assert.Equal(new[] { "Recent1|mp_soa_cmd_mrulist.application|recent1" }, clicks);
        }
    }
}
