// Stand-in for Child_page.exe, the per-shop customer-service chat program, which is not to be had
// here: a window titled "chatOnline" that shows the shop id it was started with.
using System.Windows.Forms;

namespace Child_page
{
    static class Program
    {
        static void Main(string[] args)
        {
            Form form = new Form { Text = "chatOnline" };
            form.Controls.Add(new Label { Text = "店铺 " + args[0], AutoSize = true });
            Application.Run(form);
        }
    }
}
