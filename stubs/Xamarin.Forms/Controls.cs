// Stand-in for Xamarin.Forms: the controls and layouts of App2's pages, with what the platform sends on a user's touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
    [ContentProperty(nameof(Children))]
    public abstract class Layout : View
    {
        /// <summary>
        /// Adding a view here leaves its Parent unset, unlike Xamarin.Forms, where a layout makes
        /// itself the Parent of each child added to Children.
        /// </summary>
        public IList<View> Children { get; } = new List<View>();
        internal override IEnumerable<BindableObject> Kids => Children;
    }

    public class StackLayout : Layout
    {
        public StackOrientation Orientation { get => Get<StackOrientation>(); set => Set(value); }
        public double Spacing { get => Get(6.0); set => Set(value, 6.0); }
    }

    public class Grid : Layout
    {
        public static readonly BindableProperty RowProperty = BindableProperty.Create("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.Create("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.Create("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.Create("ColumnSpan", typeof(int), typeof(Grid), 1);

        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public class BoxView : View
    {
    }

    public class Label : View
    {
        public string Text { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get<Color>(); set => Set(value); }
        public double FontSize { get => Get<double>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get<FontAttributes>(); set => Set(value); }
        public TextAlignment HorizontalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }
        public TextAlignment VerticalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }
    }

    public class Image : View
    {
        public ImageSource Source { get => Get<ImageSource>(); set => Set(value); }
    }

    public class Button : View
    {
        public event EventHandler Clicked;
        public event EventHandler Pressed;

        public string Text { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get<Color>(); set => Set(value); }
        public double FontSize { get => Get<double>(); set => Set(value); }
        public object CommandParameter { get => Get<object>(); set => Set(value); }

        /// <summary>
        /// 平台：用户点击按钮（按钮不可用时无反应）
        /// </summary>
        public void SendClicked()
        {
            if (IsEnabled)
                Clicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 平台：用户按下按钮
        /// </summary>
        public void SendPressed()
        {
            if (IsEnabled)
                Pressed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageButton : View
    {
        public event EventHandler Clicked;

        public ImageSource Source { get => Get<ImageSource>(); set => Set(value); }
        public object CommandParameter { get => Get<object>(); set => Set(value); }

        /// <summary>
        /// 平台：用户点击图片按钮
        /// </summary>
        public void SendClicked()
        {
            if (IsEnabled)
                Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue) { OldTextValue = oldTextValue; NewTextValue = newTextValue; }
        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    /// <summary>
    /// 输入框：设置 Text（用户输入）时发 TextChanged
    /// </summary>
    public class InputView : View
    {
        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get => Get<string>();
            set
            {
                var old = Text;
                if (Set(value))
                    TextChanged?.Invoke(this, new TextChangedEventArgs(old, value));
            }
        }
        public string Placeholder { get => Get<string>(); set => Set(value); }
        public Keyboard Keyboard { get => Get<Keyboard>(); set => Set(value); }
        public double FontSize { get => Get<double>(); set => Set(value); }
        public Color TextColor { get => Get<Color>(); set => Set(value); }
        public int MaxLength { get => Get(int.MaxValue); set => Set(value, int.MaxValue); }
        public bool IsReadOnly { get => Get<bool>(); set => Set(value); }
    }

    public class Entry : InputView
    {
        public bool IsPassword { get => Get<bool>(); set => Set(value); }
        public TextAlignment HorizontalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }
        public TextAlignment VerticalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }
    }

    public class Editor : InputView
    {
    }

    public class CheckBox : View
    {
        public bool IsChecked { get => Get<bool>(); set => Set(value); }
    }

    public class Picker : View
    {
        public event EventHandler SelectedIndexChanged;

        public string Title { get => Get<string>(); set => Set(value); }
        public double FontSize { get => Get<double>(); set => Set(value); }
        public IList<string> Items { get; } = new List<string>();
        public object SelectedItem => SelectedIndex < 0 ? null : Items[SelectedIndex];

        public int SelectedIndex
        {
            get => Get(-1);
            set
            {
                // Any value is stored as given in this stub, unlike Xamarin.Forms, which clamps
                // SelectedIndex to between -1 and the last index of Items; so here an index past
                // the end of Items makes SelectedItem throw.
                if (Set(value, -1))
                    SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public DateChangedEventArgs(DateTime oldDate, DateTime newDate) { OldDate = oldDate; NewDate = newDate; }
        public DateTime OldDate { get; }
        public DateTime NewDate { get; }
    }

    public class DatePicker : View
    {
        public event EventHandler<DateChangedEventArgs> DateSelected;

        public string Format { get => Get("d"); set => Set(value, "d"); }
        public double FontSize { get => Get<double>(); set => Set(value); }
        public DateTime MinimumDate { get => Get(new DateTime(1900, 1, 1)); set => Set(value, new DateTime(1900, 1, 1)); }
        public DateTime MaximumDate { get => Get(new DateTime(2100, 12, 31)); set => Set(value, new DateTime(2100, 12, 31)); }

        public DateTime Date
        {
            get => Get(DateTime.Today);
            set
            {
                var old = Date;
                // The new date is stored as given in this stub. Xamarin.Forms instead drops the
                // time of day and clamps Date to between MinimumDate and MaximumDate, so here a
                // date outside that range is kept and reported in DateSelected.
                if (Set(value, DateTime.Today))
                    DateSelected?.Invoke(this, new DateChangedEventArgs(old, value));
            }
        }
    }

    public class TimePicker : View
    {
        public string Format { get => Get("t"); set => Set(value, "t"); }
        public TimeSpan Time { get => Get<TimeSpan>(); set => Set(value); }
    }

    public class ActivityIndicator : View
    {
        public Color Color { get => Get<Color>(); set => Set(value); }
        public bool IsRunning { get => Get<bool>(); set => Set(value); }
    }

    public abstract class WebViewSource
    {
        public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class WebNavigatingEventArgs : EventArgs
    {
        public WebNavigatingEventArgs(string url) => Url = url;
        public string Url { get; }
    }

    public class WebNavigatedEventArgs : EventArgs
    {
        public WebNavigatedEventArgs(string url) => Url = url;
        public string Url { get; }
    }

    /// <summary>
    /// 网页：设置 Source 时先发 Navigating，再发 Navigated，并记入历史
    /// </summary>
    public class WebView : View
    {
        readonly List<WebViewSource> history = new List<WebViewSource>();

        public event EventHandler<WebNavigatingEventArgs> Navigating;
        public event EventHandler<WebNavigatedEventArgs> Navigated;

        public WebViewSource Source
        {
            get => Get<WebViewSource>();
            set
            {
                if (Set(value))
                {
                    history.Add(value);
                    Load(value);
                }
            }
        }

        public bool CanGoBack => history.Count > 1;

        public void GoBack()
        {
            if (!CanGoBack)
                return;
            history.RemoveAt(history.Count - 1);
            Set(history[history.Count - 1], null, nameof(Source));
            Load(Source);
        }

        /// <summary>
        /// Both events fire at once, one after the other, on the caller's thread. Xamarin.Forms
        /// waits for the platform to load the page, and its Navigating arguments carry a Cancel
        /// flag that can stop the load; this stub's arguments have no such flag.
        /// </summary>
        void Load(WebViewSource source)
        {
            var url = (source as UrlWebViewSource)?.Url;
            Navigating?.Invoke(this, new WebNavigatingEventArgs(url));
            Navigated?.Invoke(this, new WebNavigatedEventArgs(url));
        }
    }

    public class MenuItem : Element
    {
        public event EventHandler Clicked;

        public string Text { get => Get<string>(); set => Set(value); }
        public object CommandParameter { get => Get<object>(); set => Set(value); }

        /// <summary>
        /// 平台：用户点了这个菜单项
        /// </summary>
        public void Activate() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public abstract class Cell : Element
    {
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        public View View { get => Get<View>(); set => Set(value); }
        public IList<MenuItem> ContextActions { get; } = new List<MenuItem>();
        internal override IEnumerable<BindableObject> Kids => ContextActions.Prepend<BindableObject>(View);
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex) { SelectedItem = selectedItem; SelectedItemIndex = selectedItemIndex; }
        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item, int itemIndex) { Group = group; Item = item; ItemIndex = itemIndex; }
        public object Group { get; }
        public object Item { get; }
        public int ItemIndex { get; }
    }

    public class ListView : View
    {
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler Refreshing;

        public IEnumerable ItemsSource { get => Get<IEnumerable>(); set => Set(value); }
        public DataTemplate ItemTemplate { get => Get<DataTemplate>(); set => Set(value); }
        /// <summary>
        /// Setting SelectedItem in code raises no ItemSelected in this stub, because only
        /// NotifyRowTapped raises it. In Xamarin.Forms, every change of SelectedItem raises
        /// ItemSelected, including setting it to null to clear the selection.
        /// </summary>
        public object SelectedItem { get => Get<object>(); set => Set(value); }
        public bool IsRefreshing { get => Get<bool>(); set => Set(value); }
        public bool IsPullToRefreshEnabled { get => Get<bool>(); set => Set(value); }
        public bool HasUnevenRows { get => Get<bool>(); set => Set(value); }
        public int RowHeight { get => Get(-1); set => Set(value, -1); }
        public Color SeparatorColor { get => Get<Color>(); set => Set(value); }
        public SeparatorVisibility SeparatorVisibility { get => Get<SeparatorVisibility>(); set => Set(value); }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => Get<ScrollBarVisibility>(); set => Set(value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => Get<ScrollBarVisibility>(); set => Set(value); }

        /// <summary>
        /// 屏幕上的行：每一项由 ItemTemplate 生成，绑定到该项
        /// </summary>
        public IList<Cell> Rows => (ItemsSource ?? new object[0]).Cast<object>().Select(item =>
        {
            var cell = (Cell)ItemTemplate.CreateContent();
            cell.BindingContext = item;
            return cell;
        }).ToList();

        /// <summary>
        /// 平台：用户点了第 index 行
        /// </summary>
        public void NotifyRowTapped(int index)
        {
            var item = ItemsSource.Cast<object>().ElementAt(index);
            if (!Equals(SelectedItem, item))
            {
                SelectedItem = item;
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(item, index));
            }
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, index));
        }

        /// <summary>
        /// 平台：用户下拉刷新
        /// </summary>
        public void BeginRefresh()
        {
            if (!IsPullToRefreshEnabled)
                return;
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ItemsViewScrolledEventArgs : EventArgs
    {
    }

    public class CarouselView : View
    {
        public IEnumerable ItemsSource { get => Get<IEnumerable>(); set => Set(value); }
        public DataTemplate ItemTemplate { get => Get<DataTemplate>(); set => Set(value); }
        public int Position { get => Get<int>(); set => Set(value); }
    }

    /// <summary>
    /// 模板：每次 CreateContent 都新建一份内容
    /// </summary>
    public class DataTemplate
    {
        readonly Func<object> create;
        public DataTemplate(Func<object> loadTemplate) => create = loadTemplate;
        public DataTemplate(Type type) => create = () => Activator.CreateInstance(type);
        public object CreateContent() => create();
    }
}
