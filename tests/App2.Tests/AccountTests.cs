/*
 * Tests the account flows reached from the 我的 tab: login by SMS code or by password, the menu rows
 * and the page each opens, favourites, About and logout. Each test gets a freshly started app from
 * AppTest. It then checks visible controls, the top modal page, alert and SMS text in Printed,
 * SecureStorage, and rows in the service's tables.
 */
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using App2.Login;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace App2.Tests
{
    public class AccountTests : AppTest
    {
        [Fact]
        public void MyPageShowsLoginOrNameAndOpensItsRows()
        {
            var wode2 = Tab(3);
            Assert.True(Find<Button>(wode2, "Buttondl").IsVisible);
            Assert.False(Find<Label>(wode2, "Uname").IsVisible);
            var list = Find<ListView>(wode2, "MyListView");
            Assert.Equal(new[] { "我的收藏", "隐私政策", "反馈问题", "关于我们" }, list.ItemsSource.Cast<Wodepic>().Select(w => w.Title));
            var opens = new[] { typeof(Mylogin), typeof(WebViewPage), typeof(Fankui), typeof(About) };
            // Each of the four rows opens its page modally. Popping before the next tap keeps Top
            // equal to the page that row just opened.
            for (var i = 0; i < 4; i++)
            {
                list.NotifyRowTapped(i);
                Assert.IsType(opens[i], Top);
                app.MainPage.Navigation.PopModalAsync();
            }

            // The same list object is tapped after login: row 0, which opened Mylogin while logged
            // out, must now open Shoucang.
            LogIn();
            wode2 = Tab(3);
            Assert.Equal("张三", Find<Label>(wode2, "Uname").Text);
            Assert.True(Find<Label>(wode2, "Uname").IsVisible && !Find<Button>(wode2, "Buttondl").IsVisible);
            list.NotifyRowTapped(0);
            Assert.IsType<Shoucang>(Top);
        }

        [Fact]
        public void SmsLoginSendsACodeAndTheRightDigitsLogIn()
        {
            var wode2 = Tab(3);
            Tap(wode2, "Buttondl");
            var login = Top;
            // A ten-digit number must leave SendSMS disabled; the second entry has the full eleven
            // digits.
            Type(login, "Telephone", "1391234567");
            Assert.False(Find<Button>(login, "SendSMS").IsEnabled);
            Type(login, "Telephone", "13912345678");
            Tap(login, "SendSMS");
            // While the privacy checkbox is unticked, the tap only raises an alert, which shows up
            // in Printed as title / message / button.
            Assert.Contains("提示 / 请同意隐私政策 / 返回", Printed);
            Find<CheckBox>(login, "Checkbox").IsChecked = true;
            Tap(login, "SendSMS");
            Assert.Equal("已发送至13912345678", Find<Label>(login, "Message").Text);
            Assert.False(Find<StackLayout>(login, "Stack1").IsVisible);
            Assert.True(Find<StackLayout>(login, "Stack2").IsVisible);
            // The greedy .* makes the group the last four digits on the SMS line printed for this
            // number. The code must have no leading zero.
            var code = Regex.Match(Printed, @"13912345678.*(\d{4})").Groups[1].Value;
            Assert.Matches("^[1-9][0-9]{3}$", code);

            // This always differs from the real code: 4567 gives 4568, and 9999 wraps to 0000,
            // kept four digits wide by D4.
            var wrong = ((int.Parse(code) + 1) % 10000).ToString("D4");
            // The boxes A0–A3 each take one digit; the wrong-code alert is expected once the
            // fourth is filled.
            for (var i = 0; i < 4; i++)
                Type(login, "A" + i, wrong[i].ToString());
            Assert.Contains("提示 / 验证不正确，请重新输入 / 返回", Printed);
            for (var i = 0; i < 4; i++)
                Type(login, "A" + i, code[i].ToString());
            // A number with no existing account logs in by SMS alone. It is stored under
            // zhanghao_token and shown as the name, and the service gains a user row with RealName
            // APP.
            Assert.Null(Top);
            Assert.Equal("13912345678", SecureStorage.GetAsync("zhanghao_token").Result);
            Assert.Equal("13912345678", Find<Label>(wode2, "Uname").Text);
            Assert.Equal("APP", Shop("users").Rows.Cast<DataRow>().Single(r => (string)r["Mobile"] == "13912345678")["RealName"]);
        }

        [Fact]
        public void FiveWrongCodesVoidTheCodeAndResendAfterTheCountdownSendsANewOne()
        {
            Tap(Tab(3), "Buttondl");
            var login = Top;
            Type(login, "Telephone", "13912340000");
            Find<CheckBox>(login, "Checkbox").IsChecked = true;
            Tap(login, "SendSMS");
            var first = Regex.Match(Printed, @"13912340000.*(\d{4})").Groups[1].Value;
            for (var i = 0; i < 3; i++)
                Type(login, "A" + i, first[i].ToString());
            // Three correct digits go in first, then six tries in A3: five wrong digits, then the
            // right last one. If the last digit is 7, the tries are 0, 1, 2, 3, 4, then 7. After
            // five failures the right code must no longer work, so the login page stays on top.
            foreach (var digit in "0123456789".Where(d => d != first[3]).Take(5).Append(first[3]))
                Type(login, "A3", digit.ToString());
            Assert.Same(login, Top);
            // The resend button stays disabled until its countdown ends; the test waits up to 310
            // seconds for that.
            var again = Find<Button>(login, "Agin");
            Assert.False(again.IsEnabled);
            Assert.True(WaitFor(() => again.IsEnabled, 310));
            Assert.Equal("重新发送", again.Text);
            Tap(login, "Agin");
            // Resending clears all four digit boxes and starts the countdown again, which shows
            // 299s at once.
            Assert.All(new[] { "A0", "A1", "A2", "A3" }, a => Assert.Equal("", Find<Entry>(login, a).Text));
            Assert.False(again.IsEnabled);
            Assert.Equal("重新获取（299s）", again.Text);
            // Two SMS lines are printed for this number by now, and only the newer code logs in.
            var sms = Regex.Matches(Printed, @"13912340000.*(\d{4})");
            Assert.Equal(2, sms.Count);
            var code = sms[1].Groups[1].Value;
            for (var i = 0; i < 4; i++)
                Type(login, "A" + i, code[i].ToString());
            Assert.Null(Top);
            Assert.Equal("13912340000", Find<Label>(Tab(3), "Uname").Text);
        }

        [Fact]
        public void PasswordLoginAsksForPhoneAndPasswordThenLogsIn()
        {
            var wode2 = Tab(3);
            Tap(wode2, "Buttondl");
            var login = Top;
            Tap(login, "Passlogin");
            Assert.True(Find<Entry>(login, "Password").IsVisible && Find<Button>(login, "Denglu").IsVisible);
            Assert.False(Find<Button>(login, "SendSMS").IsVisible);
            Find<CheckBox>(login, "Checkbox").IsChecked = true;
            // An empty phone number and then an empty password each raise their own alert, and the
            // second alert also puts focus on the password box.
            Tap(login, "Denglu");
            Assert.Contains("提示 / 请输入手机号 / 返回", Printed);
            Type(login, "Telephone", "13800000000");
            Tap(login, "Denglu");
            Assert.Contains("提示 / 请输入密码 / 返回", Printed);
            Assert.True(Find<Entry>(login, "Password").IsFocused);
            Type(login, "Password", "123456");
            Tap(login, "Denglu");
            Assert.Null(Top);
            Assert.Equal("张三", Find<Label>(wode2, "Uname").Text);
        }

        [Fact]
        public void FavouritesListTheAccountsProducts()
        {
            LogIn();
            var home = Find<ListView>(shell.CurrentPage, "MyListView");
            // Favourites home rows 1 and 3 by opening each product, tapping Shoucang, then closing
            // the page with Arrow.
            foreach (var row in new[] { 1, 3 })
            {
                home.NotifyRowTapped(row);
                Tap(Top, "Shoucang");
                Tap(Top, "Arrow");
            }
            Find<ListView>(Tab(3), "MyListView").NotifyRowTapped(0);
            var page = Assert.IsType<Shoucang>(Top);
            var list = Find<ListView>(page, "MyListView");
            // The favourites page lists exactly those two products, with the row-1 product first.
            Assert.Equal(new[] { "实木复合门", "实木餐桌椅" }, list.ItemsSource.Cast<Products>().Select(p => p.Name));
            list.NotifyRowTapped(1);
            // Favourites row 1 opens the product page for id 402, whose Shoucang icon is shou3,
            // the favourited state.
            Assert.EndsWith("id=402", ((UrlWebViewSource)Find<WebView>(Top, "webView").Source).Url);
            Assert.Equal("shou3", Find<ImageButton>(Top, "Shoucang").Source.ToString());
            // Arrow on the product page, then Arrow on the favourites page, leaves no modal page
            // open.
            Tap(Top, "Arrow");
            Tap(page, "Arrow");
            Assert.Null(Top);
        }

        [Fact]
        public void AboutShowsTheShopSite()
        {
            Find<ListView>(Tab(3), "MyListView").NotifyRowTapped(3);
            var page = Assert.IsType<About>(Top);
            Assert.Equal("关于我们", Find<Label>(page, "Titletxt").Text);
            Assert.Equal("https://www.shop.example", ((UrlWebViewSource)Find<WebView>(page, "webView").Source).Url);
            Tap(page, "Arrow");
            Assert.Null(Top);
        }

        [Fact]
        public void ExitRecordsTheLogoutAndClearsTheLogin()
        {
            LogIn();
            var wode2 = Tab(3);
            Tap(wode2, "Exit");
            // The last logouts row holds the phone, APP and 退出, in the column order user_id,
            // user_name, ip_access_token.
            Assert.Equal(new object[] { "13800000000", "APP", "退出" }, Shop("logouts").Rows.Cast<DataRow>().Last().ItemArray);
            // Logging out must leave nothing stored under denglu_token.
            Assert.Null(SecureStorage.GetAsync("denglu_token").Result);
            Assert.True(Find<Button>(wode2, "Buttondl").IsVisible);
            Assert.False(Find<Label>(wode2, "Uname").IsVisible);
        }
    }
}
