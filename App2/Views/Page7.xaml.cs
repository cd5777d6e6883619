namespace App2 {
	
	
	[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class Page7 : global::Xamarin.Forms.ContentPage {
		
		public Page7() {
			this.InitializeComponent();
		}

        private void Button_summit_Clicked(object sender, System.EventArgs e)
        {
        }
    }
}
