/*
 * Xunit tests that drive ChildForm1 on an X11 display: each test builds a fresh Dpshop.db in a
 * chosen working directory, opens the form, then checks the shop list, Program.appInfo.dic_jubing,
 * the saved dic_jubing.txt and where the chat windows sit in the X window tree. The Xlib helpers
 * read a window's parent, its topmost child and its size. Open must run before Dispose, which
 * kills the chat processes and closes the form it stored.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace TianMaoTaoBao_WholePage.Tests
{
    public class ChildForm1Tests : IDisposable
    {
        #region X 服务器上的窗口

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")]
        private static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
        [DllImport("libX11.so.6")]
        private static extern int XGetGeometry(IntPtr display, IntPtr w, out IntPtr root, out int x, out int y, out int width, out int height, out int border, out int depth);

        /// <summary>
        /// Opened once and shared by the helpers below; a null name makes Xlib use the DISPLAY
        /// environment variable.
        /// </summary>
        private static readonly IntPtr display = XOpenDisplay(null);

        private static IntPtr Parent(IntPtr w)
        {
            IntPtr root, parent, children; int n;
            XQueryTree(display, w, out root, out parent, out children, out n);
            // Only the parent out value is used; root and the child list are ignored.
            return parent;
        }

        //最上面的子窗口
        private static IntPtr Top(IntPtr w)
        {
            IntPtr root, parent, children; int n;
            XQueryTree(display, w, out root, out parent, out children, out n);
            // XQueryTree lists children from bottom to top of the stacking order, so the last
            // entry is topmost; with n = 3 this reads the pointer at offset 2 * IntPtr.Size.
            return Marshal.ReadIntPtr(children, (n - 1) * IntPtr.Size);
        }

        private static Size SizeOf(IntPtr w)
        {
            IntPtr root; int x, y, width, height, border, depth;
            XGetGeometry(display, w, out root, out x, out y, out width, out height, out border, out depth);
            // Position and border are dropped; Xlib reports width and height without the border,
            // matching a control's Size.
            return new Size(width, height);
        }

        #endregion

        private ChildForm1 form;

        /// <summary>
        /// Trailing slash lets file names be appended directly; Dp_Info.sql and Child_page.exe are
        /// looked up here.
        /// </summary>
        private static readonly string bin = AppDomain.CurrentDomain.BaseDirectory + "/";

        //两个店铺: 1001 在线, 1002 离线; withShops 为 false 时库里没有 Dp_Info; dir 是放 Child_page.exe 的工作目录
        private ChildForm1 Open(bool withShops, string dir = null)
        {
            // Dpshop.db and dic_jubing.txt are relative paths, so they go to this directory.
            Environment.CurrentDirectory = dir ?? bin;
            // Removing the old file gives each test an empty database; Open then creates a new
            // file.
            File.Delete("Dpshop.db");
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=Dpshop.db"))
            {
                conn.Open();
                if (withShops)
                {
                    // The insert below gives values by position, so the script must define the
                    // columns as id, name, state.
                    new SQLiteCommand(File.ReadAllText(bin + "Dp_Info.sql"), conn).ExecuteNonQuery();
                    foreach (object[] shop in new[] { new object[] { "1001", "旗舰店", 1 }, new object[] { "1002", "专营店", 0 } })
                    {
                        SQLiteCommand cmd = new SQLiteCommand("insert into Dp_Info values (@id, @name, @state)", conn);
                        cmd.Parameters.AddWithValue("@id", shop[0]);
                        cmd.Parameters.AddWithValue("@name", shop[1]);
                        cmd.Parameters.AddWithValue("@state", shop[2]);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            form = new ChildForm1();
            form.Show();
            // Lets queued window messages run so the form's loading work is done before the test
            // asserts.
            Application.DoEvents();
            return form;
        }

        //关闭窗体不会结束聊天进程, 按进程号结束它们
        public void Dispose()
        {
            // Matched on the command line because the chat program runs under mono, so its file
            // name is not the process name.
            foreach (Process p in Process.GetProcesses())
                if (File.Exists("/proc/" + p.Id + "/cmdline") && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("Child_page.exe"))
                    p.Kill();
            form.Close();
        }

        private static void Click(ListView lv, int x, int y)
        {
            // OnMouseClick is protected, so reflection raises the left single click at client
            // coordinates without a real pointer event.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(lv, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void Load_ListsEveryShopNumberedWithItsState()
        {
            ListView lv = (ListView)Open(true).Controls["lv_DpShow"];
            Assert.Equal("序号 店铺名称 店铺状态 未读", string.Join(" ", lv.Columns.Cast<ColumnHeader>().Select(c => c.Text)));
            // Each row expected: number from 1, shop name, state 1 shown as online and 0 as
            // offline, unread count 0.
            Assert.Equal(new[] { "1 旗舰店 在线 0", "2 专营店 离线 0" },
                lv.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
        }

        [Fact]
        public void Load_EmbedsEachShopsChatWindowInTheGroupBox_EvenOneSlowToOpen()
        {
            //这里的 Child_page.exe 过两秒才打开聊天窗口
            string slow = Directory.CreateDirectory(bin + "slow").FullName;
            // exec keeps the script's process id, so Dispose still finds Child_page.exe in its
            // command line.
            File.WriteAllText(slow + "/Child_page.exe", "#!/bin/sh\nsleep 2\nexec mono " + bin + "Child_page.exe \"$@\"\n");
            // WriteAllText makes a plain file; it must be executable before the form starts it.
            Process.Start("chmod", "+x " + slow + "/Child_page.exe").WaitForExit();
            Control groupBox = Open(true, slow).Controls["groupBox1"];
            // Keys are the shop ids inserted by Open.
            IntPtr first = Program.appInfo.dic_jubing["1001"], second = Program.appInfo.dic_jubing["1002"];
            Assert.NotEqual(IntPtr.Zero, first);
            Assert.NotEqual(first, second);
            //Mono 里控件的句柄是它的客户区窗口, 嵌入的窗口挂在它的上一层
            Assert.Equal(Parent(groupBox.Handle), Parent(first));
            Assert.Equal(Parent(groupBox.Handle), Parent(second));
        }

        [Fact]
        public void Load_SavesTheShopToWindowMap()
        {
            Open(true);
            // Expects one line per shop, in the Key=Value form AppInfo.Save writes.
            Assert.Equal(new[] { "1001=" + Program.appInfo.dic_jubing["1001"], "1002=" + Program.appInfo.dic_jubing["1002"] },
                File.ReadAllLines("dic_jubing.txt"));
        }

        [Fact]
        public void Load_WithoutDpInfo_LeavesTheListEmpty()
        {
            Open(false);
            Assert.Equal("拼多多客服聊天", form.Text);
            Assert.Empty(((ListView)form.Controls["lv_DpShow"]).Items);
        }

        [Fact]
        public void Load_WhenChildPageCannotStart_SavesNoWindow()
        {
            // This directory has no Child_page.exe, so no chat program can start, yet
            // dic_jubing.txt must still be written, with no lines.
            Open(true, Directory.CreateDirectory(bin + "empty").FullName);
            Assert.Empty(File.ReadAllLines("dic_jubing.txt"));
        }

        [Fact]
        public void ClickOnShop_BringsItsChatWindowToTheFrontAtTheGroupBoxSize()
        {
            ListView lv = (ListView)Open(true).Controls["lv_DpShow"];
            IntPtr first = Program.appInfo.dic_jubing["1001"], second = Program.appInfo.dic_jubing["1002"];

            // The point is 20 pixels below the second row, beneath the last item, yet the second
            // shop's window is expected on top.
            Click(lv, lv.Items[1].Bounds.Left + 5, lv.Items[1].Bounds.Bottom + 20);
            // Both chat windows share one parent, so the topmost child of first's parent shows
            // which shop is in front.
            Assert.Equal(second, Top(Parent(first)));

            Click(lv, lv.Items[0].Bounds.Left + 5, lv.Items[0].Bounds.Top + 5);
            Assert.Equal(first, Top(Parent(first)));
            // The window brought forward must also be resized to the group box.
            Assert.Equal(form.Controls["groupBox1"].Size, SizeOf(first));
        }
    }
}
