/*
 * Checks that pages build correctly from their XAML, and that the carousel moves by itself;
 * StartTests checks the first screen after launch.
 */
using System;
using System.Linq;
using System.Reflection;
using App2.Login;
using Xamarin.Forms;
using Xunit;

namespace App2.Tests
{
    public class BuildTests : AppTest
    {
        [Fact]
        public void EveryPageLoadsItsXamlWithNamedFieldsAndHandlers()
        {
            Page[] pages = { new Page9(), new Page8(), new Zhuce(), new Wode(), new Wode2(), new Fankui(), new Mylogin(), new About(),
                new MainPage(), new Page1(), new TabbedPage1(), new ModalPage(), new WebViewDemoPage(), new Page7(),
                new IndicatorLoadPage(), new WebViewPage(2, "68"), new SheelPage() };
            foreach (var page in pages)
            {
                // Every private instance field of an Element type must be the element registered
                // under the same name in the page's namescope.
                var fields = page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => typeof(Element).IsAssignableFrom(f.FieldType)).ToList();
                // If both the field and the name are missing, Same passes on two nulls, so NotNull
                // is needed to catch that case.
                Assert.All(fields, f => Assert.Same(page.FindByName<object>(f.Name), f.GetValue(page)));
                Assert.All(fields, f => Assert.NotNull(f.GetValue(page)));
            }
            // Indexes follow the array above: 1 is Page8, 2 is Zhuce, 10 is TabbedPage1 and 14 is
            // IndicatorLoadPage.
            Assert.Equal(4, ((TabbedPage1)pages[10]).Children.Count);
            Assert.Equal(new[] { "安装门窗", "安装智能锁", "安装家具", "其他服务" }, Find<Picker>(pages[1], "Picker1").Items);
            Assert.Equal(new Thickness(5, 0, 0, 5), Find<ImageButton>(pages[2], "Arrow").Margin);
            Assert.Equal(Color.Red, Find<ActivityIndicator>(pages[14], "indicator").Color);
            Assert.Equal(new DateTime(2030, 12, 31), Find<DatePicker>(pages[1], "DatePicker1").MaximumDate);
        }

        [Fact]
        public void CarouselMovesOnItsOwnAndWrapsToTheFirst()
        {
            // With two items and a 1 s interval, Position goes from 0 to 1, then wraps as (1+1)%2
            // = 0; each step is given 3 s.
            var carousel = new XamlCarouselView { ItemsSource = new[] { "a", "b" } };
            carousel.Interval = 1;
            Assert.True(WaitFor(() => carousel.Position == 1, 3));
            Assert.True(WaitFor(() => carousel.Position == 0, 3));
        }
    }

    /// <summary>
    /// Checks the launch screen: three adverts, twelve products, row 0's name inside its cell, and
    /// the page type on each tab.
    /// </summary>
    public class StartTests : AppTest
    {
        [Fact]
        public void StartShowsHomeWithAdvertsAndProductsThenEachTab()
        {
            var home = Assert.IsType<Page10>(shell.CurrentPage);
            Assert.Equal("首页", home.Title);
            var adverts = Find<XamlCarouselView>(home, "MyCarouseview").ItemsSource.Cast<Advert>().Select(a => a.PicUrl);
            Assert.Equal(new[] { "https://www.shop.example/upload/ad1.jpg", "https://www.shop.example/upload/ad2.jpg", "https://www.shop.example/upload/ad3.jpg" }, adverts);
            var products = Find<ListView>(home, "MyListView").ItemsSource.Cast<Products>().ToList();
            Assert.Equal(12, products.Count);
            // Recommended products come first: the first four are IsTop and none after them are.
            Assert.True(products.Take(4).All(p => p.IsTop) && !products.Skip(4).Any(p => p.IsTop));
            Assert.Equal("主营产品：防火门、安全门", products[0].Intro);
            Assert.Equal("安居门窗厂 | 0318-5550101", products[0].FactoryName);
            var row = (ViewCell)Find<ListView>(home, "MyListView").Rows[0];
            // The name is the first child of the StackLayout that is the second child of the first
            // row's Grid.
            Assert.Equal("甲级钢制防火门", ((Label)((StackLayout)((Grid)row.View).Children[1]).Children[0]).Text);
            Assert.Empty(app.MainPage.Navigation.ModalStack);

            Assert.IsType<Page9>(Tab(1));
            Assert.IsType<Page8>(Tab(2));
            Assert.IsType<Wode2>(Tab(3));
            // Going back to tab 0 returns the same Page10 instance rather than a new one.
            Assert.Same(home, Tab(0));
        }
    }
}
