/*
 * Launches one external chat process per shop in a local SQLite table and moves each process's
 * window into a placeholder group box, so all shops are shown inside this form. On load, the shop
 * rows fill the list view and their shop ids are collected in the same order. Each id then starts
 * Child_page.exe, and the code polls for a window titled "chatOnline", embeds it and records its
 * handle twice: in a list indexed like the list view rows, and in a map by shop id that is saved
 * through Program.appInfo. Clicking a row embeds that row's window again at the group box's size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Linq;

using TianMaoTaoBao_WholePage.common;

namespace TianMaoTaoBao_WholePage
{
    public partial class ChildForm1 : Form
    {
        #region 枚举、常量、变量、DllImport                

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", EntryPoint = "IsWindow", CharSet = CharSet.Auto)]
        public static extern int IsWindow(IntPtr hWnd);
        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        [DllImport("user32.dll", EntryPoint = "SetParent", SetLastError = true)]
        private static extern long SetParent(IntPtr hWndChild, IntPtr hWndNewParent); //嵌入子窗体
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex); //取出指定的窗口信息
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong); //设置指定窗口的信息
        [DllImport("user32.dll", EntryPoint = "MoveWindow", CharSet = CharSet.Auto)]
        public static extern int MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool BRePaint);//改变子窗体大小
        
        /// <summary>
        /// One entry per launched shop, a zero handle included, so position i lines up with list
        /// view row i.
        /// </summary>
        private List<IntPtr> list_Child_jubing = new List<IntPtr>();//所有的子句柄
        /// <summary>
        /// Shop id to embedded window. It is stored on Program.appInfo once loading ends.
        /// </summary>
        private Dictionary<string, IntPtr> dic_jubing = new Dictionary<string, IntPtr>();
        /// <summary>
        /// The window most recently embedded or clicked. It is only ever assigned.
        /// </summary>
        private IntPtr lastjubing = new IntPtr();
        /// <summary>
        /// Copied from the group box size at the end of Bindcontrol and used only by the click
        /// handler.
        /// </summary>
        private int fu_Hight = 0, fu_Width = 0;
        private IntPtr fujubing = new IntPtr(0); //顶级窗口
        private IntPtr QianRujubing = new IntPtr(0); //等待嵌入的窗口句柄

        #endregion

        #region 自带的方法

        public ChildForm1()
        {
            InitializeComponent();
        }

        private void ChildForm1_Load(object sender, EventArgs e)
        {
            // Must run before Bindcontrol, because FindWindow there finds this form by this exact
            // title.
            this.Text = "拼多多客服聊天";
            Bindcontrol();
        }

        private void Bindcontrol()
        {
            lv_DpShow.Items.Clear();
            List<string> list_DpId = new List<string>();
            // A null or empty result leaves the list empty and starts no process.
            DataTable dt = SQLiteHelper.QueryData("select * from Dp_Info ", Helper.GetValue("Dpshop_Db"));
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int I = 0; I < dt.Rows.Count; I++)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = (I + 1).ToString();
                    item.SubItems.Add(dt.Rows[I]["ShopName"].ToString());
                    // Only the value "1" shows as online; any other value, empty included, shows
                    // offline.
                    item.SubItems.Add(dt.Rows[I]["ShopLoginState"].ToString() == "1" ? "在线" : "离线");
                    item.SubItems.Add("0");
                    lv_DpShow.Items.Add(item);
                    // Ids are kept in row order, so index i ties together row i, shop id i and
                    // window i.
                    list_DpId.Add(dt.Rows[I]["ShopId"].ToString());
                }


            }

            fujubing = FindWindow(null, "拼多多客服聊天");
            // Finds the group box by its designer caption, as a direct child of this form.
            QianRujubing = FindWindowEx(fujubing, IntPtr.Zero, null, "等待嵌入");
            for (int i = 0; i < list_DpId.Count; i++)
            {
                // The path is built from the current directory, not from the executable's folder.
                // The shop id is the only argument.
                Process pro = StartProc(System.Environment.CurrentDirectory + "\\" + "Child_page.exe", list_DpId[i]);
                // The search is repeated each second until the new process has created its window;
                // a process that failed to start or has exited leaves the handle zero.
                IntPtr child1 = IntPtr.Zero;
                // Runs on the UI thread and blocks the form for at least one second per shop.
                // Windows already embedded are no longer top-level, so FindWindow does not match
                // them again.
                while (pro != null && !pro.HasExited && child1 == IntPtr.Zero)
                {
                    Thread.Sleep(1000);
                    child1 = FindWindow(null, "chatOnline");
                }
                if (pro != null) pro.Dispose();

                //嵌入窗体
                SetParent(child1, QianRujubing);
                // Fixed size at launch; the click handler uses the measured group box size
                // instead.
                MoveWindow(child1, 0, 0, 1325, 660, true);
                list_Child_jubing.Add(child1);

                // A shop id that appears twice keeps its first window; the later window is still
                // embedded but is not recorded. A shop without a window is not recorded.
                if (child1 != IntPtr.Zero && !dic_jubing.ContainsKey(list_DpId[i]))
                {
                    dic_jubing.Add(list_DpId[i], child1);
                }
                lastjubing = child1;
            }

            Program.appInfo.dic_jubing = dic_jubing;
            // Replaces the stored map with this load's map before saving.
            Program.appInfo.Save();

            fu_Width = groupBox1.Width;
            fu_Hight = groupBox1.Height;
        }

        /// <summary>
        /// Returns the started process, or null when Win32 refuses to start it.
        /// </summary>
        public static Process StartProc(string ProcName, string args)
        {
            Process pro = new Process();
            pro.StartInfo.FileName = ProcName;
            pro.StartInfo.Arguments = args;//启动参数            
            try
            {
                // A start failure is caught and returns null, so the caller searches no window for
                // that shop.
                pro.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;//指定窗口状态为Minimized                     

                pro.Start();
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                return null;
            }
            return pro;
        }

        #endregion

        #region 控件 

        private void lv_DpShow_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on an empty area returns null and does nothing.
            ListViewItem item = lv_DpShow.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                //把点击的店铺的子窗体放到最前面
                lastjubing = list_Child_jubing[item.Index];
                SetParent(lastjubing, QianRujubing);
                MoveWindow(lastjubing, 0, 0, fu_Width, fu_Hight, true);
            }
        }


        #endregion
    }
}
