// Stand-in for Xamarin.Forms.Xaml: loads a page's XAML at run time into its element tree (no rendering).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    /// <summary>
    /// Builds a page's element tree at run time from XAML text. LoadFromXaml hands the root to
    /// XamlLoader.Fill, which sets attributes, registers x:Name entries and wires events to the
    /// root's methods. It then builds child elements through Build and places each one with Put,
    /// without rendering anything.
    /// </summary>
    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) => XamlCompilationOptions = xamlCompilationOptions;
        public XamlCompilationOptions XamlCompilationOptions { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute(string filePath = "") => FilePath = filePath;
        public string FilePath { get; }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
    }

    public static class Extensions
    {
        /// <summary>
        /// 把 XAML 载入 view：建元素树、转换属性值、绑定、模板，事件接到 view 的同名方法
        /// </summary>
        public static T LoadFromXaml<T>(this T view, string xaml) where T : Element
        {
            new XamlLoader(view).Fill(view, XDocument.Parse(xaml).Root, view);
            return view;
        }
    }

    class XamlLoader
    {
        const string Forms = "http://xamarin.com/schemas/2014/forms";
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        readonly Element root;

        public XamlLoader(Element root) => this.root = root;

        Type TypeOf(XName name)
        {
            if (name.NamespaceName == Forms)
                return typeof(Element).Assembly.GetType("Xamarin.Forms." + name.LocalName, true);
            var ns = name.NamespaceName.Split(';')[0].Replace("clr-namespace:", "") + "." + name.LocalName;
            return root.GetType().Assembly.GetType(ns) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(ns)).First(t => t != null);
        }

        object Build(XElement element, Element scope)
        {
            if (element.Name == XName.Get("String", X))
                return element.Value;
            if (element.Name.LocalName == nameof(DataTemplate))
            {
                var content = element.Elements().Single();
                return new DataTemplate(() => Build(content, null));
            }
            var obj = Activator.CreateInstance(TypeOf(element.Name));
            Fill(obj, element, scope);
            return obj;
        }

        /// <summary>
        /// 填入属性、事件和子元素；scope 为 null 时在模板内，名字不进页面的名字表
        /// </summary>
        public void Fill(object obj, XElement element, Element scope)
        {
            var type = obj.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = attribute.Name.LocalName;
                if (attribute.Name.NamespaceName == X)
                {
                    // Inside a DataTemplate the scope is null, so x:Name is dropped; real
                    // Xamarin.Forms gives template content its own name scope.
                    if (name == "Name" && scope != null)
                        scope.NameScope[attribute.Value] = obj;
                }
                else if (name.Contains('.'))
                {
                    var owner = typeof(Element).Assembly.GetType("Xamarin.Forms." + name.Split('.')[0], true);
                    var property = (BindableProperty)owner.GetField(name.Split('.')[1] + "Property").GetValue(null);
                    ((BindableObject)obj).SetValue(property, Convert(attribute.Value, property.ReturnType));
                }
                else if (type.GetEvent(name) is EventInfo e)
                {
                    var handler = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?? throw new XamlParseException($"No method {attribute.Value} on {root.GetType().Name}");
                    e.AddEventHandler(obj, Delegate.CreateDelegate(e.EventHandlerType, root, handler));
                }
                else
                {
                    var property = type.GetProperty(name) ?? throw new XamlParseException($"No property {name} on {type.Name}");
                    var value = attribute.Value.Trim();
                    // Only {Binding} and {DataTemplate} markup is recognized here, and the Binding
                    // text goes to Bind unparsed. Real Xamarin.Forms also handles other markup
                    // extensions such as StaticResource.
                    if (value.StartsWith("{Binding"))
                        ((BindableObject)obj).Bind(property, value.Length > 9 ? value.Substring(9).TrimEnd('}').Trim() : null);
                    else if (value.StartsWith("{DataTemplate "))
                        property.SetValue(obj, new DataTemplate(TypeOf(Resolve(element, value.Substring(14).TrimEnd('}')))));
                    else
                        property.SetValue(obj, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (var child in element.Elements())
            {
                var parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                {
                    var property = type.GetProperty(parts[1]);
                    foreach (var item in child.Elements())
                        Put(obj, property, Build(item, scope));
                }
                else
                {
                    var content = type.GetCustomAttribute<ContentPropertyAttribute>()
                        ?? throw new XamlParseException($"{type.Name} holds no content");
                    Put(obj, type.GetProperty(content.Name), Build(child, scope));
                }
            }
        }

        static void Put(object obj, PropertyInfo property, object value)
        {
            if (property.CanWrite && property.PropertyType.IsInstanceOfType(value))
                property.SetValue(obj, value);
            else
                ((IList)property.GetValue(obj)).Add(value);
        }

        static XName Resolve(XElement element, string prefixed)
        {
            var parts = prefixed.Split(':');
            return element.GetNamespaceOfPrefix(parts[0]) + parts[1];
        }

        /// <summary>
        /// 把属性文本转换成目标类型的值
        /// </summary>
        internal static object Convert(string text, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            // A NamedSize name is accepted for any double property here. Real Xamarin.Forms
            // converts it only through the font-size converter on properties such as FontSize.
            if (type == typeof(double) && Enum.GetNames(typeof(NamedSize)).Contains(text))
                return Device.GetNamedSize(Enum.Parse<NamedSize>(text), null);
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            if (type.GetField(text, BindingFlags.Public | BindingFlags.Static) is FieldInfo named && named.FieldType == type)
                return named.GetValue(null);
            if (type.GetMethod("Parse", flags, null, new[] { typeof(string), typeof(IFormatProvider) }, null) is MethodInfo parse)
                return parse.Invoke(null, new object[] { text, CultureInfo.InvariantCulture });
            if (type.GetMethod("Parse", flags, null, new[] { typeof(string) }, null) is MethodInfo plain)
                return plain.Invoke(null, new object[] { text });
            return type.GetMethods(flags).Single(m => m.Name == "op_Implicit" && m.ReturnType == type).Invoke(null, new object[] { text });
        }
    }
}
