/*
 * Xamarin.Forms page code-behind whose XAML label and activity indicator can be filled in once,
 * when the page is built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IndicatorLoadPage : ContentPage
    {
        public IndicatorLoadPage()
        {
            InitializeComponent();

        }

        /// <summary>
        /// 创建ioadPage
        /// </summary>
        /// <param name="tip">提示</param>
        /// <param name="isLoading">加载状态</param>
        public IndicatorLoadPage(string tip, bool isLoading)
        {
            // This must run before tipLabel and indicator are used, because the loaded XAML is
            // what assigns those fields.
            InitializeComponent();
            tipLabel.Text = tip;
            indicator.IsRunning = isLoading;
        }
    }
}
