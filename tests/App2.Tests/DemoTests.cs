/*
 * Tests the demo pages that are not on the shop's tabs. These are MainPage with its student list
 * and the controls that write into an editor, TabbedPage1's code button countdown, ModalPage, and
 * the code-built WebViewDemoPage. The InterfaceNew service is also tested for adding users and
 * requests. Each page is created directly and pushed onto the app's navigation where the test
 * needs it.
 */
using System;
using System.Data;
using System.Linq;
using App2.Jiekou;
using Xamarin.Forms;
using Xunit;

namespace App2.Tests
{
    public class DemoTests : AppTest
    {
        [Fact]
        public void MainPageListsStudentsAndItsControlsFillTheEditor()
        {
            var main = new MainPage();
            // MainPage is wrapped in a NavigationPage so that its Navigation can push and pop the
            // pages tapped below.
            app.MainPage = new NavigationPage(main);
            var editor = Find<Editor>(main, "EditorTitle");
            var list = Find<ListView>(main, "myListView");
            Assert.Equal(new[] { "张0", "张1", "张2", "张3", "张4" }, list.ItemsSource.Cast<Student>().Select(s => s.Name));
            Tap(main, "Jiekou");
            Assert.Equal("门窗安装师傅招聘", editor.Text);
            ((StackLayout)main.Content).Children.OfType<DatePicker>().Single().Date = new DateTime(2001, 2, 3);
            // Each control writes into the same editor: the date is shown as 2001年02月03日, and
            // picker index 2 gives 项目三.
            Assert.Equal("2001年02月03日", editor.Text);
            ((StackLayout)main.Content).Children.OfType<Picker>().Single().SelectedIndex = 2;
            Assert.Equal("项目三", editor.Text);
            ((ViewCell)list.Rows[1]).ContextActions[0].Activate();
            // The first context action on row 1 removes 张1 from the list.
            Assert.Equal(new[] { "张0", "张2", "张3", "张4" }, list.ItemsSource.Cast<Student>().Select(s => s.Name));

            // Daohang pushes Page1, and Fanhui pops back to MainPage alone.
            Tap(main, "Daohang");
            var page1 = Assert.IsType<Page1>(main.Navigation.NavigationStack.Last());
            Tap(page1, "Fanhui");
            Assert.Same(main, main.Navigation.NavigationStack.Single());
            // Btn1 opens a loading page with a running indicator; Btn2 opens one with the
            // indicator stopped.
            Tap(main, "Btn1");
            var loading = main.Navigation.NavigationStack.Last();
            Assert.Equal("正在加载页面...", Find<Label>(loading, "tipLabel").Text);
            Assert.True(Find<ActivityIndicator>(loading, "indicator").IsRunning);
            loading.Navigation.PopAsync();
            Tap(main, "Btn2");
            Assert.Equal("已经加载页面...", Find<Label>(main.Navigation.NavigationStack.Last(), "tipLabel").Text);
            Assert.False(Find<ActivityIndicator>(main.Navigation.NavigationStack.Last(), "indicator").IsRunning);
        }

        [Fact]
        public void TabbedPageCountsDownTheCodeButton()
        {
            var tabs = new TabbedPage1();
            Assert.Equal(new[] { "门窗防火门", "门业木门", "家具家居", "指纹智能锁" }, tabs.Children.Select(p => p.Title));
            var button = Find<Button>(tabs.Children[0], "getCheckWord");
            // With no synchronization context, the countdown's awaits resume on the thread pool
            // while the test polls.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // The countdown is started by Pressed, not Clicked.
            button.SendPressed();
            Assert.False(button.IsEnabled);
            // The button shows 59s at once and 58s within 3 s, then is enabled again with its
            // first text within 65 s.
            Assert.Equal("重新获取（59s）", button.Text);
            Assert.True(WaitFor(() => button.Text == "重新获取（58s）", 3));
            Assert.True(WaitFor(() => button.IsEnabled, 65));
            Assert.Equal("获取验证码", button.Text);
        }

        [Fact]
        public void ModalPageRefusesBackAndFollowsItsWebView()
        {
            var page = new ModalPage();
            app.MainPage.Navigation.PushModalAsync(page);
            // A true result means the page handled the back press itself, so it stays on top.
            Assert.True(page.SendBackButtonPressed());
            Assert.Same(page, Top);
            bool? loadingShown = null;
            var web = Find<WebView>(page, "Webview");
            web.Navigating += (s, e) => loadingShown = Find<Label>(page, "LabelLoading").IsVisible;
            // As on the product page, the loading label is visible during navigation and hidden
            // after it.
            web.Source = "https://www.shop.example/HR/Door/ProductDetails.aspx?id=480";
            Assert.True(loadingShown);
            Assert.False(Find<Label>(page, "LabelLoading").IsVisible);
            Tap(page, "DismisButton");
            Assert.Null(Top);
        }

        [Fact]
        public void WebViewDemoPageIsBuiltInCodeAndReturnCloses()
        {
            var page = new WebViewDemoPage();
            app.MainPage.Navigation.PushModalAsync(page);
            // The page is built in code: a label, a WebView on product 479, and a 返回 button that
            // closes the page.
            var views = ((StackLayout)page.Content).Children;
            Assert.IsType<Label>(views[0]);
            Assert.Equal("https://www.shop.example/HR/Door/ProductDetails.aspx?id=479", ((UrlWebViewSource)((WebView)views[1]).Source).Url);
            var back = (Button)views[2];
            Assert.Equal("返回", back.Text);
            back.SendClicked();
            Assert.Null(Top);
        }

        [Fact]
        public void ServiceAddsUsersFromADataSetAndTextRows()
        {
            // This resolves the ShixianNew that LoadApplication registered.
            var service = DependencyService.Get<InterfaceNew>();
            var users = new DataTable();
            foreach (var column in new[] { "Mobile", "RealName", "Password", "Email" })
                users.Columns.Add(column);
            users.Rows.Add("13700000001", "孙七", "pw1", "sun@shop.example");
            var ds = new DataSet();
            ds.Tables.Add(users);
            // AddUSER reads the first table, with columns Mobile, RealName, Password and Email,
            // and the user can then be found by mobile and password.
            service.AddUSER(ds);
            service.GetUser("13700000001", "pw1", out var found);
            Assert.Equal("孙七", found.Tables[0].Rows.Cast<DataRow>().Single()["RealName"]);

            // Addwebservicetext returns 1, and the new requests row starts with the name, then the
            // phone.
            Assert.Equal(1, service.Addwebservicetext("周八", "13700000002"));
            Assert.Equal(new object[] { "周八", "13700000002" }, Shop("requests").Rows.Cast<DataRow>().Last().ItemArray.Take(2));
        }
    }
}
