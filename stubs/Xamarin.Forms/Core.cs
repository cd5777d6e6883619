// Stand-in for Xamarin.Forms: bindable objects, elements and the value types that App2's XAML uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

    public sealed class BindableProperty
    {
        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }
        internal BindingPropertyChangedDelegate Changed;

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingPropertyChangedDelegate propertyChanged = null)
        {
            return new BindableProperty { PropertyName = propertyName, ReturnType = returnType, DefaultValue = defaultValue, Changed = propertyChanged };
        }
    }

    /// <summary>
    /// 属性值存放处：值改变时先发 PropertyChanging，再发 PropertyChanged
    /// </summary>
    public class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<(System.Reflection.PropertyInfo Property, string Path)> bindings = new List<(System.Reflection.PropertyInfo, string)>();
        object bindingContext;
        bool ownContext;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get => bindingContext;
            set { ownContext = true; ApplyContext(value); }
        }

        public object GetValue(BindableProperty property) => values.TryGetValue(property.PropertyName, out var v) ? v : property.DefaultValue;

        public void SetValue(BindableProperty property, object value)
        {
            var old = GetValue(property);
            if (Store(property.PropertyName, old, value))
                property.Changed?.Invoke(this, old, value);
        }

        protected T Get<T>(T defaultValue = default, [CallerMemberName] string name = null) => values.TryGetValue(name, out var v) ? (T)v : defaultValue;

        protected bool Set<T>(T value, T defaultValue = default, [CallerMemberName] string name = null) => Store(name, Get(defaultValue, name), value);

        bool Store(string name, object old, object value)
        {
            if (Equals(old, value))
                return false;
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(name));
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            return true;
        }

        internal virtual IEnumerable<BindableObject> Kids => Enumerable.Empty<BindableObject>();

        internal void Bind(System.Reflection.PropertyInfo property, string path)
        {
            bindings.Add((property, path));
            if (bindingContext != null)
                ApplyContext(bindingContext);
        }

        /// <summary>
        /// 应用绑定上下文，并传给没有自己上下文的子元素
        /// </summary>
        void ApplyContext(object context)
        {
            bindingContext = context;
            foreach (var (property, path) in bindings)
            {
                var value = path == null ? context : context?.GetType().GetProperty(path)?.GetValue(context);
                property.SetValue(this, value is string text ? Xaml.XamlLoader.Convert(text, property.PropertyType)
                    : property.PropertyType == typeof(string) ? value?.ToString() : value);
            }
            foreach (var kid in Kids.Where(k => k != null && !k.ownContext))
                kid.ApplyContext(context);
        }
    }

    public class Element : BindableObject
    {
        internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();

        public Element Parent { get; set; }

        public T FindByName<T>(string name) => NameScope.TryGetValue(name, out var v) ? (T)v : default;
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused) { VisualElement = visualElement; IsFocused = isFocused; }
        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public class VisualElement : Element
    {
        static VisualElement focused;

        public event EventHandler<FocusEventArgs> Focused;

        public bool IsVisible { get => Get(true); set => Set(value, true); }
        public bool IsEnabled { get => Get(true); set => Set(value, true); }
        public Color BackgroundColor { get => Get<Color>(); set => Set(value); }
        public double HeightRequest { get => Get(-1.0); set => Set(value, -1.0); }
        public double WidthRequest { get => Get(-1.0); set => Set(value, -1.0); }
        public bool IsFocused { get => Get<bool>(); private set => Set(value); }

        /// <summary>
        /// 获取焦点：原来有焦点的元素失去焦点
        /// </summary>
        public bool Focus()
        {
            if (focused != null && focused != this)
                focused.IsFocused = false;
            focused = this;
            IsFocused = true;
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            // This stub always returns true and moves focus at once. Xamarin.Forms asks the
            // platform for focus and returns false when it has no platform view to focus.
            return true;
        }
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get => Get(LayoutOptions.Fill); set => Set(value, LayoutOptions.Fill); }
        public LayoutOptions VerticalOptions { get => Get(LayoutOptions.Fill); set => Set(value, LayoutOptions.Fill); }
        public Thickness Margin { get => Get<Thickness>(); set => Set(value); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) => Name = name;
        public string Name { get; }
    }

    /// <summary>
    /// An unset Color property gives default(Color) here, which is black (0, 0, 0). In
    /// Xamarin.Forms, unset colour properties give Color.Default, which means the platform's own
    /// colour.
    /// </summary>
    public struct Color
    {
        public Color(double r, double g, double b) { R = r; G = g; B = b; }
        public double R { get; }
        public double G { get; }
        public double B { get; }

        public static readonly Color White = new Color(1, 1, 1);
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Red = new Color(1, 0, 0);
        public static readonly Color LightGray = new Color(0.827, 0.827, 0.827);

        internal static Color Parse(string text)
        {
            // The hex digits are read as one number, and only its low 24 bits are kept as red,
            // green and blue. So an alpha byte is dropped, and a short form such as #F00 gives (0,
            // 15/255, 0). Xamarin.Forms keeps alpha and reads #RGB as #RRGGBB.
            var rgb = int.Parse(text.TrimStart('#'), NumberStyles.HexNumber);
            return new Color((rgb >> 16 & 255) / 255.0, (rgb >> 8 & 255) / 255.0, (rgb & 255) / 255.0);
        }
    }

    public struct LayoutOptions
    {
        readonly string name;
        LayoutOptions(string name) => this.name = name;
        public override string ToString() => name;

        public static readonly LayoutOptions Start = new LayoutOptions(nameof(Start));
        public static readonly LayoutOptions Center = new LayoutOptions(nameof(Center));
        public static readonly LayoutOptions End = new LayoutOptions(nameof(End));
        public static readonly LayoutOptions Fill = new LayoutOptions(nameof(Fill));
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(nameof(StartAndExpand));
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(nameof(CenterAndExpand));
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(nameof(EndAndExpand));
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(nameof(FillAndExpand));
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }

        internal static Thickness Parse(string text)
        {
            var n = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return n.Length == 1 ? new Thickness(n[0], n[0], n[0], n[0])
                : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
        }
    }

    public struct GridLength
    {
        public GridLength(double value, bool isStar, bool isAuto) { Value = value; IsStar = isStar; IsAuto = isAuto; }
        public double Value { get; }
        public bool IsStar { get; }
        public bool IsAuto { get; }

        internal static GridLength Parse(string text) => text == "Auto" ? new GridLength(1, false, true)
            : text.EndsWith("*") ? new GridLength(text == "*" ? 1 : double.Parse(text.TrimEnd('*'), CultureInfo.InvariantCulture), true, false)
            : new GridLength(double.Parse(text, CultureInfo.InvariantCulture), false, false);
    }

    public sealed class Keyboard
    {
        readonly string name;
        Keyboard(string name) => this.name = name;
        public override string ToString() => name;

        public static readonly Keyboard Text = new Keyboard(nameof(Text));
        public static readonly Keyboard Telephone = new Keyboard(nameof(Telephone));
        public static readonly Keyboard Url = new Keyboard(nameof(Url));
    }

    /// <summary>
    /// 图片来源：文件名或网址
    /// </summary>
    public class ImageSource
    {
        readonly string source;
        ImageSource(string source) => this.source = source;
        public static implicit operator ImageSource(string source) => new ImageSource(source);
        public override string ToString() => source;
    }

    public enum StackOrientation { Vertical, Horizontal }
    public enum TextAlignment { Start, Center, End }
    [Flags] public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    public enum NamedSize { Default, Micro, Small, Medium, Large }
    public enum SeparatorVisibility { Default, None }
    public enum ScrollBarVisibility { Default, Always, Never }
}
