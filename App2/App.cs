using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    // <summary>
    // Xamarin.Forms 是跨平台开发框架，App 类定义了整个程序的入口，
    // 并需要继承于 Xamarin.Forms.Application 类
    // </summary>
    [XamlFilePath("App.xaml")]
    public partial class App : Application
    {
        public App()
        {
            // This loads the markup from App.xaml, including any application-level resources. It
            // must run before the first page is created so that the page can use those resources.
            InitializeComponent();
            // This is the root page shown at launch. Assigning MainPage again later replaces the
            // whole visible page tree.
            MainPage = new SheelPage();
        }
        /// <summary>
        /// Called once after launch. Nothing runs here, so all startup work happens in the
        /// constructor.
        /// </summary>
        protected override void OnStart()
        {
        }
        /// <summary>
        /// Called when the app moves to the background. Nothing is saved here, so no state is
        /// stored on sleep.
        /// </summary>
        protected override void OnSleep()
        {
        }
        /// <summary>
        /// Called when the app returns from the background. Nothing is restored here.
        /// </summary>
        protected override void OnResume()
        {

        }
        public void Myquit()
        {
        }
    }
    /// <summary>
    /// 访问 API 时传回的主数据模型
    /// </summary>
    public class Products
    {
        /// <summary>
        /// API返回的商品 ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// API返回的预览图 URL
        /// </summary>
        public string Litpic { get; set; }

        /// <summary>
        /// API返回的名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// API返回的简介
        /// </summary>
        public string Intro { get; set; }

        /// <summary>
        /// API返回的生产厂家名称
        /// </summary>
        public string FactoryName { get; set; }

        /// <summary>
        /// API返回的联系电话
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// API返回的生产厂家地址
        /// </summary>
        public string FactoryAddress { get; set; }

        /// <summary>
        /// API返回的是否是重点推荐
        /// </summary>
        public bool IsTop { get; set; }

        /// <summary>
        /// API返回的详细的商品介绍
        /// </summary>
        public string PicContent { get; set; }
    }

    /// <summary>
    /// 访问 API 时传回的菜谱数据模型
    /// </summary>
    public class VeggieMode
    {
        /// <summary>
        /// API 返回的菜名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// API 返回的注意事项
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// API 返回的是否为真
        /// </summary>
        public bool IsReal { get; set; }

        /// <summary>
        /// API 返回的图片
        /// </summary>
        public string Image { get; set; }

        /// <summary>
        /// API 返回的有效食材种类
        /// </summary>
        public string Type { get; set; }
    }

    /// <summary>
    /// 联系人示例数据模型
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// 名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        public int Age { get; set; }

        /// <summary>
        /// 以字符串的形式输出联系人信息（返回名字）
        /// </summary>
        /// <returns>
        /// 联系人名字
        /// </returns>
        public override string ToString() => Name;
    }

    /// <summary>
    /// 访问 API 时传回的广告数据模型
    /// </summary>
    public class AdvImgls
    {
        /// <summary>
        /// API 返回的广告标题
        /// </summary>

        public string Name { get; set; }
        /// <summary>
        /// API 返回的指向地址（点击广告打开的网址）
        /// </summary>
        public string Url { get; set; }
    }
    /// <summary>
    /// Advertisement data model with a display name and a picture URL. Unlike AdvImgls, it has no
    /// link target.
    /// </summary>
    public class Advert
    {
        public string Name { get; set; }
        public string PicUrl { get; set; }
    }

    /// <summary>
    /// 访问 API 时传回的分栏数据模型
    /// </summary>
    public class Fenlei
    {
        /// <summary>
        /// API 返回的是分栏的跳转参数（跳转到哪里去）
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// API 返回的是分栏的标题
        /// </summary>
        public string Title { get; set; }
    }

    /// <summary>
    /// 访问 API 时传回的关于类数据模型
    /// </summary>
    public class GuanYu
    {
        /// <summary>
        /// API 返回的背景图片的 URL
        /// </summary>
        public string Imgstr { get; set; }

        /// <summary>
        /// API 返回的关于页面的标题
        /// </summary>
        public string Title { get; set; }
    }
    /// <summary>
    /// Data model holding Litpic1 and Litpic2 together with a title and an integer Id.
    /// </summary>
    public class Wodepic
    {
        /// <summary>
        /// API 返回的图片的 URL
        /// </summary>
        public string Litpic1 { get; set; }

        /// <summary>
        /// API 返回的标题
        /// </summary>
        public string Title { get; set; }
        public string Litpic2 { get; set; }
        public int Id { get; set; }
    }
}
