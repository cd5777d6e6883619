// Stand-in for Xamarin.Forms: application, pages, navigation, DependencyService and Device, with no device behind them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Init takes no arguments and does nothing here. The platform's Forms.Init takes platform
    /// arguments and sets up rendering.
    /// </summary>
    public static class Forms
    {
        /// <summary>
        /// 平台初始化：没有设备，无事可做
        /// </summary>
        public static void Init()
        {
        }
    }

    public static class DependencyService
    {
        static readonly Dictionary<Type, Func<object>> registered = new Dictionary<Type, Func<object>>();
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static void Register<T, TImpl>() where T : class where TImpl : class, T, new()
        {
            registered[typeof(T)] = () => new TImpl();
            instances.Remove(typeof(T));
        }

        public static T Get<T>() where T : class
        {
            if (!instances.TryGetValue(typeof(T), out var instance) && registered.TryGetValue(typeof(T), out var create))
                instances[typeof(T)] = instance = create();
            return (T)instance;
        }
    }

    public static class Device
    {
        /// <summary>
        /// 定时器：每隔 interval 调用一次 callback，直到它返回 false
        /// </summary>
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            // The callback runs on a thread-pool thread here, not on the main UI thread as in
            // Xamarin.Forms, so code it touches can run at the same time as the caller.
            Task.Run(async () =>
            {
                do
                    await Task.Delay(interval);
                while (callback());
            });
        }

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            // These sizes are fixed and the element type is ignored, where Xamarin.Forms asks the
            // platform for them.
            return size switch { NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 17, NamedSize.Large => 22, _ => 14 };
        }
    }

    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }
        IReadOnlyList<Page> ModalStack { get; }
        Task PushAsync(Page page);
        Task<Page> PopAsync();
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
    }

    /// <summary>
    /// 页面的导航：模态栈属于应用，导航栈属于页面所在的 NavigationPage
    /// </summary>
    class PageNavigation : INavigation
    {
        readonly Page owner;
        public PageNavigation(Page owner) => this.owner = owner;

        NavigationPage Host
        {
            get
            {
                Element e = owner;
                while (e != null && !(e is NavigationPage))
                    e = e.Parent;
                return (NavigationPage)e;
            }
        }

        static List<Page> Modals => Application.Current.Modals;

        public IReadOnlyList<Page> NavigationStack => Host?.Stack ?? new List<Page> { owner };
        public IReadOnlyList<Page> ModalStack => Modals;

        public Task PushAsync(Page page)
        {
            var host = Host ?? throw new InvalidOperationException("PushAsync is not supported globally, please use a NavigationPage.");
            page.Parent = host;
            host.Stack.Add(page);
            page.Show();
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            var stack = Host.Stack;
            // Popping when only the root is left removes it, and the next line then throws;
            // Xamarin.Forms leaves the root in place instead. Outside a NavigationPage, Host is
            // null and this throws NullReferenceException.
            var page = stack[stack.Count - 1];
            stack.Remove(page);
            stack[stack.Count - 1].Show();
            return Task.FromResult(page);
        }

        public Task PushModalAsync(Page page)
        {
            Modals.Add(page);
            page.Show();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var page = Modals[Modals.Count - 1];
            Modals.RemoveAt(Modals.Count - 1);
            (Modals.LastOrDefault() ?? Application.Current.MainPage?.Shown)?.Show();
            return Task.FromResult(page);
        }
    }

    public class Page : VisualElement
    {
        public Page() => Navigation = new PageNavigation(this);

        public event EventHandler Appearing;

        public INavigation Navigation { get; }
        public string Title { get => Get<string>(); set => Set(value); }
        public ImageSource IconImageSource { get => Get<ImageSource>(); set => Set(value); }

        /// <summary>
        /// 提示框：把标题、内容和按钮写到标准输出
        /// </summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            // The alert is written to standard output and the task completes at once. In
            // Xamarin.Forms, the task completes only when the user dismisses the dialog.
            Console.WriteLine($"{title} / {message} / {cancel}");
            return Task.CompletedTask;
        }

        protected virtual bool OnBackButtonPressed() => false;

        /// <summary>
        /// 平台：用户按了返回键；页面不处理时关闭最上面的页面
        /// </summary>
        public bool SendBackButtonPressed()
        {
            if (OnBackButtonPressed())
                return true;
            if (Application.Current.Modals.Count > 0)
                Navigation.PopModalAsync();
            else if (Navigation.NavigationStack.Count > 1)
                Navigation.PopAsync();
            return false;
        }

        /// <summary>
        /// 正在显示的页面（容器页面给出其当前子页面，不新建）
        /// </summary>
        internal virtual Page Shown => this;

        /// <summary>
        /// 页面出现在屏幕上
        /// </summary>
        internal virtual void Show() => Appearing?.Invoke(this, EventArgs.Empty);
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        public View Content { get => Get<View>(); set => Set(value); }
        internal override IEnumerable<BindableObject> Kids => new[] { Content };
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.Create("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);

        internal readonly List<Page> Stack = new List<Page>();

        public NavigationPage(Page root)
        {
            root.Parent = this;
            Stack.Add(root);
        }

        internal override Page Shown => Stack[Stack.Count - 1].Shown;
        internal override void Show() => Stack[Stack.Count - 1].Show();
    }

    [ContentProperty(nameof(Children))]
    public class TabbedPage : Page
    {
        public IList<Page> Children { get; } = new List<Page>();
        public Color BarBackgroundColor { get => Get<Color>(); set => Set(value); }
        public Color BarTextColor { get => Get<Color>(); set => Set(value); }
        public Color SelectedTabColor { get => Get<Color>(); set => Set(value); }

        /// <summary>
        /// This is read-only and always the first child here. In Xamarin.Forms, CurrentPage can be
        /// set to switch tabs.
        /// </summary>
        public Page CurrentPage => Children.FirstOrDefault();

        internal override Page Shown => CurrentPage?.Shown;
        internal override void Show() => CurrentPage?.Show();
    }

    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.Create("NavBarIsVisible", typeof(bool), typeof(Shell), true);
        public static readonly BindableProperty TabBarTitleColorProperty = BindableProperty.Create("TabBarTitleColor", typeof(Color), typeof(Shell));
        public static readonly BindableProperty TabBarUnselectedColorProperty = BindableProperty.Create("TabBarUnselectedColor", typeof(Color), typeof(Shell));

        public IList<ShellItem> Items { get; } = new List<ShellItem>();
        public ShellItem CurrentItem => Items.FirstOrDefault();

        /// <summary>
        /// 当前标签页上的页面
        /// </summary>
        public Page CurrentPage => Shown;

        internal override Page Shown => CurrentItem?.CurrentItem?.Items[0].Created;
        internal override void Show() => CurrentItem?.CurrentItem?.Items[0].Page.Show();
    }

    [ContentProperty(nameof(Items))]
    public class ShellItem : Element
    {
        ShellSection currentItem;

        public IList<ShellSection> Items { get; } = new List<ShellSection>();

        /// <summary>
        /// 当前标签；换标签时新标签的页面出现
        /// </summary>
        public ShellSection CurrentItem
        {
            get => currentItem ?? Items.FirstOrDefault();
            set { currentItem = value; value.Items[0].Page.Show(); }
        }
    }

    public class TabBar : ShellItem
    {
    }

    [ContentProperty(nameof(Items))]
    public class ShellSection : Element
    {
        public IList<ShellContent> Items { get; } = new List<ShellContent>();
        public string Title { get => Get<string>(); set => Set(value); }
        public ImageSource Icon { get => Get<ImageSource>(); set => Set(value); }
    }

    public class Tab : ShellSection
    {
    }

    public class ShellContent : Element
    {
        internal Page Created;

        public DataTemplate ContentTemplate { get => Get<DataTemplate>(); set => Set(value); }

        /// <summary>
        /// 页面在第一次显示时由 ContentTemplate 生成
        /// </summary>
        internal Page Page => Created ??= (Page)ContentTemplate.CreateContent();
    }

    public class Application : Element
    {
        Page mainPage;
        internal readonly List<Page> Modals = new List<Page>();

        public Application() => Current = this;

        public static Application Current { get; set; }

        /// <summary>
        /// 主页面：设置后出现在屏幕上
        /// </summary>
        public Page MainPage
        {
            get => mainPage;
            set { mainPage = value; value.Show(); }
        }

        /// <summary>
        /// 平台：应用启动
        /// </summary>
        public void SendStart() => OnStart();

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }
    }
}
