/*
 * Fills a list view with five sample students, lets a menu item remove one, and writes service,
 * date and picker results into the title editor. The list view is bound to the observable
 * collection, so changes to the collection show up without rebinding. Other buttons push new pages
 * onto the navigation stack.
 */
using System;
using System.Collections.ObjectModel;
using App2.Jiekou;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        readonly ObservableCollection<Student> listData = new ObservableCollection<Student>();

        public MainPage()
        {
            InitializeComponent();

            for (int i = 0; i < 5; i++)
            {
                listData.Add(new Student { Name = "张" + i, Age = 30 + i, Sex = "男" });
            }

            // The collection itself is bound, not a copy, which is why the removal in
            // Delete_Clicked shows on screen.
            myListView.ItemsSource = listData;
        }

        private void Jiekou_Clicked(object sender, EventArgs e)
        {
            // Uses whatever implementation DependencyService has registered for the interface, and
            // reads only the title of the first row of the first table.
            var result = DependencyService.Get<InterfaceNew>().GetNews("HR", "有效");
            var tb = result.Tables[0];
            // An empty table leaves the editor text unchanged.
            if (tb.Rows.Count > 0)
            {
                EditorTitle.Text = tb.Rows[0]["title"].ToString();
            }

        }

        //获取DatePicker控件选中的值
        void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            EditorTitle.Text = e.NewDate.ToString("yyyy年MM月dd日");
        }

        //获取Picker控件选中的值
        void Picker_SelectedIndexChanged(object sender, EventArgs e) => EditorTitle.Text = ((Picker)sender).SelectedItem.ToString();

        void Delete_Clicked(object sender, EventArgs e)
        {
            var mi = (MenuItem)sender;
            // If the parameter is not a Student, it becomes null and Remove finds nothing to
            // delete.
            Student student = mi.CommandParameter as Student;
            listData.Remove(student);
        }

        void Add_Clicked(object sender, EventArgs e)
        {
            
        }

        async void Daohang_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new Page1());
        }

        public async void Btn1_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new IndicatorLoadPage("正在加载页面...", true));
        }

        public async void Btn2_Clicked(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new IndicatorLoadPage("已经加载页面...", false));
        }
    }
}
