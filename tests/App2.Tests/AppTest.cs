/*
 * Base class for the UI tests. Each test instance empties SecureStorage, redirects Console output
 * into a StringWriter, and then starts the app through MainActivity.LoadApplication. Alert and SMS
 * text printed by the app can then be read back from Printed. The helpers switch Shell tabs, find
 * named elements, tap buttons, type into inputs, read a table from the service's shared DataSet,
 * poll for a condition and log in by password. The secure store and that DataSet are static, so
 * the assembly runs its tests one at a time.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using App2.Droid;
using App2.Droid.MyService;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App2.Tests
{
    /// <summary>
    /// 每个测试：清空设备上的登录信息，像手机一样启动 App，屏幕上的提示框和短信写入 Printed
    /// </summary>
    public abstract class AppTest
    {
        readonly StringWriter screen = new StringWriter();
        protected readonly App app;
        protected readonly Shell shell;

        protected AppTest()
        {
            SecureStorage.RemoveAll();
            Console.SetOut(screen);
            app = MainActivity.LoadApplication();
            shell = (Shell)app.MainPage;
        }

        protected string Printed => screen.ToString();

        /// <summary>
        /// This is null when no modal page is open; otherwise it is the most recently pushed modal
        /// page.
        /// </summary>
        protected Page Top => app.MainPage.Navigation.ModalStack.LastOrDefault();

        protected Page Tab(int index)
        {
            // Selecting the section's content by index switches tabs; index 0 is the home page and
            // index 3 is Wode2.
            shell.CurrentItem.CurrentItem = shell.CurrentItem.Items[index];
            return shell.CurrentPage;
        }

        protected static T Find<T>(Element page, string name) => page.FindByName<T>(name);

        /// <summary>
        /// 点按钮；按钮的倒计时在后台继续，测试不等它
        /// </summary>
        protected static void Tap(Element page, string name)
        {
            // With no synchronization context, awaits inside the click handler resume on the
            // thread pool, so background work such as a countdown runs on while the test carries
            // on.
            SynchronizationContext.SetSynchronizationContext(null);
            var view = page.FindByName<View>(name);
            if (view is Button button)
                button.SendClicked();
            else
                ((ImageButton)view).SendClicked();
        }

        protected static void Type(Element page, string name, string text) => page.FindByName<InputView>(name).Text = text;

        /// <summary>
        /// 商店服务器上的一张表
        /// </summary>
        protected static DataTable Shop(string table)
        {
            // The private static Lazy is read by reflection, so this is the same DataSet the app's
            // service calls change; .Value loads shop.json if nothing has used it yet.
            var db = (Lazy<DataSet>)typeof(XamlService).GetField("db", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return db.Value.Tables[table];
        }

        protected static bool WaitFor(Func<bool> condition, double seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            // The condition is polled every 50 ms until it holds or time runs out; one last check
            // decides the result, so success exactly at the deadline still counts.
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(50);
            return condition();
        }

        /// <summary>
        /// 用已有账号密码登录（我的 → 我要登陆 → 密码登录）
        /// </summary>
        protected void LogIn(string mobile = "13800000000", string password = "123456")
        {
            var wode2 = Tab(3);
            Tap(wode2, "Buttondl");
            var login = Top;
            Tap(login, "Passlogin");
            Find<CheckBox>(login, "Checkbox").IsChecked = true;
            Type(login, "Telephone", mobile);
            Type(login, "Password", password);
            Tap(login, "Denglu");
            // The helper returns to the first tab so callers start from the home list.
            Tab(0);
        }
    }
}
