/*
 * Runs the app without a device and prints its first screen: the current Shell page's title, then
 * the Name of each product bound to that page's MyListView.
 */
using System;
using App2.Droid.Shixian;
using App2.Jiekou;
using Xamarin.Forms;

namespace App2.Droid
{
    /// <summary>
    /// 安卓端入口：初始化 Forms，注册接口实现，载入并启动 App
    /// </summary>
    public class MainActivity
    {
        public static App LoadApplication()
        {
            Forms.Init();
            // Registration comes before new App() and SendStart, so DependencyService lookups made
            // there can find ShixianNew.
            DependencyService.Register<InterfaceNew, ShixianNew>();
            var app = new App();
            app.SendStart();
            return app;
        }

        /// <summary>
        /// 启动后用文字显示第一屏：页面标题和产品名称
        /// </summary>
        static void Main()
        {
            var page = ((Shell)LoadApplication().MainPage).CurrentPage;
            Console.WriteLine(page.Title);
            foreach (Products product in page.FindByName<ListView>("MyListView").ItemsSource)
                Console.WriteLine(product.Name);
        }
    }
}
