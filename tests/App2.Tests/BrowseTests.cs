/*
 * Tests the home tab (Page10): carousel timing, search, pull to refresh, the four category
 * buttons, product pages and their back behaviour, favouriting, joining as an agent, and the
 * privacy page opened from 我的. Home and List look up the current page's controls again on every
 * use.
 */
using System.Linq;
using App2.Login;
using Xamarin.Forms;
using Xunit;

namespace App2.Tests
{
    public class BrowseTests : AppTest
    {
        Page10 Home => (Page10)shell.CurrentPage;
        ListView List => Find<ListView>(Home, "MyListView");
        /// <summary>
        /// Gives null when the list has no ItemsSource, which the search test relies on.
        /// </summary>
        string[] Names(ListView list) => list.ItemsSource?.Cast<Products>().Select(p => p.Name).ToArray();

        [Fact]
        public void HomeCarouselMovesEveryFiveSeconds()
        {
            var carousel = Find<XamlCarouselView>(Home, "MyCarouseview");
            // There is no move within 4 s, then a move to 1 within 3 more, so the first step falls
            // between 4 and 7 s, as a 5 s interval requires.
            Assert.False(WaitFor(() => carousel.Position != 0, 4));
            Assert.True(WaitFor(() => carousel.Position == 1, 3));
        }

        [Fact]
        public void SearchListsCategoryOneMatchesNothingOrAll()
        {
            // Each search types into Entry1 and taps Image1; 窗 must match exactly two products.
            Type(Home, "Entry1", "窗");
            Tap(Home, "Image1");
            Assert.Equal(new[] { "断桥铝合金窗", "塑钢推拉窗" }, Names(List));
            Type(Home, "Entry1", "沙发");
            Tap(Home, "Image1");
            // A search with no match leaves ItemsSource null rather than an empty list.
            Assert.Null(List.ItemsSource);
            Type(Home, "Entry1", "");
            Tap(Home, "Image1");
            // Empty text lists all three products, the two window products included.
            Assert.Equal(new[] { "甲级钢制防火门", "断桥铝合金窗", "塑钢推拉窗" }, Names(List));
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void PullToRefreshReversesTheList()
        {
            var before = Names(List);
            var loading = 0;
            // Counts property changes on the list made while IndicatorLoadPage is the top modal; a
            // refresh must cause exactly two of them.
            List.PropertyChanging += (s, e) => loading += Top is IndicatorLoadPage ? 1 : 0;
            List.BeginRefresh();
            Assert.Equal(2, loading);
            // The refresh shows the same products in reverse order, ends refreshing, and leaves no
            // modal page open.
            Assert.Equal(before.Reverse(), Names(List));
            Assert.False(List.IsRefreshing);
            Assert.Empty(app.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void CategoryButtonsOpenTheirCategoryWithItsOwnSearch()
        {
            // The IB1–IB4 buttons each open a Menchuang page with its own title.
            var titles = new[] { "门窗防火门", "门业木门", "指纹智能锁", "家具家居" };
            for (var i = 0; i < 4; i++)
            {
                Tap(Home, "IB" + (i + 1));
                var page = Assert.IsType<Menchuang>(Top);
                Assert.Equal(titles[i], Find<Label>(page, "Titlename").Text);
                // The category comes from the hundreds of Id: for IB2 every product has Id/100 =
                // 2, for example 201.
                Assert.All(Find<ListView>(page, "MyListView").ItemsSource.Cast<Products>(), p => Assert.Equal(i + 1, p.Id / 100));
                Assert.Equal(3, Find<ListView>(page, "MyListView").ItemsSource.Cast<Products>().Count());
                Tap(page, "Arrow");
                Assert.Null(Top);
            }
            // The category page's own Entry1/Image1 search narrows that category only: 衣柜 under
            // IB4 gives a single product.
            Tap(Home, "IB4");
            Type(Top, "Entry1", "衣柜");
            Tap(Top, "Image1");
            Assert.Equal(new[] { "整体衣柜" }, Names(Find<ListView>(Top, "MyListView")));
        }

        [Fact]
        public void TappingAProductOpensItsPageWhoseArrowGoesBackThenCloses()
        {
            // Row 1 opens product 201 on a WebViewPage with the unfavourited icon shou4.
            List.NotifyRowTapped(1);
            var page = Assert.IsType<WebViewPage>(Top);
            Assert.Equal("产品详情", Find<Label>(page, "Titletxt").Text);
            var web = Find<WebView>(page, "webView");
            Assert.Equal("https://www.doorportal.example/HR/Door/ProductDetails2.aspx?id=201", ((UrlWebViewSource)web.Source).Url);
            Assert.Equal("shou4", Find<ImageButton>(page, "Shoucang").Source.ToString());

            // The loading label must be visible while the WebView is navigating and hidden again
            // once navigation completes.
            bool? loadingShown = null;
            web.Navigating += (s, e) => loadingShown = Find<Label>(page, "LabelLoading").IsVisible;
            web.Source = "https://www.doorportal.example/HR/Door/ProductDetails2.aspx?id=202";
            Assert.True(loadingShown);
            Assert.False(Find<Label>(page, "LabelLoading").IsVisible);
            // The first Arrow goes back in the WebView to id 201 and keeps the page open; the
            // second Arrow closes the page.
            Tap(page, "Arrow");
            Assert.Same(page, Top);
            Assert.EndsWith("id=201", ((UrlWebViewSource)web.Source).Url);
            Tap(page, "Arrow");
            Assert.Null(Top);
        }

        [Fact]
        public void FavouriteNeedsLoginThenTogglesOnTheService()
        {
            // While logged out, Shoucang opens the login page instead of favouriting.
            List.NotifyRowTapped(0);
            Tap(Top, "Shoucang");
            Assert.IsType<Mylogin>(Top);

            LogIn();
            // Row 2 is product 301. Favouriting it shows shou3, the icon is still shou3 after
            // reopening, and the favourites table holds the row.
            List.NotifyRowTapped(2);
            var page = Top;
            Tap(page, "Shoucang");
            Assert.Equal("shou3", Find<ImageButton>(page, "Shoucang").Source.ToString());
            Tap(page, "Arrow");
            List.NotifyRowTapped(2);
            Assert.Equal("shou3", Find<ImageButton>(Top, "Shoucang").Source.ToString());
            Assert.Contains(Shop("favourites").Rows.Cast<System.Data.DataRow>(), r => (string)r["Staff_Name"] == "13800000000" && (string)r["ProductID"] == "301");
            // A second tap undoes the favourite: the icon returns to shou4 and the row is gone
            // from the table.
            Tap(Top, "Shoucang");
            Assert.Equal("shou4", Find<ImageButton>(Top, "Shoucang").Source.ToString());
            Assert.DoesNotContain(Shop("favourites").Rows.Cast<System.Data.DataRow>(), r => (string)r["Staff_Name"] == "13800000000" && (string)r["ProductID"] == "301");
        }

        [Fact]
        public void JoinAsAgentAlertsWhenLoggedInElseOpensLogin()
        {
            // While logged out, Jiameng opens the login page as well.
            List.NotifyRowTapped(0);
            Tap(Top, "Jiameng");
            Assert.IsType<Mylogin>(Top);

            // Once logged in, the same button only shows the success alert.
            LogIn();
            List.NotifyRowTapped(0);
            Tap(Top, "Jiameng");
            Assert.Contains("提示 / 申请成功，商家会稍后与您联系 / 返回", Printed);
        }

        [Fact]
        public void PrivacyPageShowsThePolicyWithoutShopButtons()
        {
            // Row 1 of the 我的 list opens the privacy policy (news id 68) with the join and
            // favourite controls hidden.
            Find<ListView>(Tab(3), "MyListView").NotifyRowTapped(1);
            var page = Assert.IsType<WebViewPage>(Top);
            Assert.Equal("隐私政策", Find<Label>(page, "Titletxt").Text);
            Assert.Equal("https://www.doorportal.example/HR/Door/newDetails2.aspx?id=68", ((UrlWebViewSource)Find<WebView>(page, "webView").Source).Url);
            Assert.False(Find<Button>(page, "Jiameng").IsVisible || Find<ImageButton>(page, "Shoucang").IsVisible || Find<Label>(page, "Labshou").IsVisible);
        }
    }
}
