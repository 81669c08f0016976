/*
 * Builds, in code, a list row with a fixed height of 50: an icon, a title that takes the spare
 * width, and grey info text at the right end. Its three views bind by name to IconSource, Title
 * and Info on the cell's BindingContext, so items shown with it should expose those properties.
 */
using Xamarin.Forms;

public class MenuCell : ViewCell
{
	public MenuCell()
	{
		Height = 50;

		//Image per l'icona
		var img = new Image
		{
			HeightRequest = 40,
			Aspect = Aspect.AspectFill,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center
		};
		img.SetBinding(Image.SourceProperty, "IconSource");

		// Label per il titolo
		var lbl = new Label
		{
			TextColor = Xamarin.Forms.Color.Black
		};
		lbl.SetBinding(Label.TextProperty, "Title");

		// StartAndExpand lets the title stack take the leftover width, which pushes the
		// End-aligned info stack to the right edge.
		StackLayout sta = new StackLayout
		{
			Padding = new Thickness(20, 0, 0, 0),
			VerticalOptions = LayoutOptions.Center,
			Orientation = StackOrientation.Horizontal,
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Children = {lbl} };
		
		// Label per l'informazione passata
		var ti = new Label
		{
			TextColor = Color.Gray
		};
		ti.SetBinding(Label.TextProperty, "Info");

		StackLayout stb = new StackLayout
		{
			Padding = new Thickness(0, 0, 20, 0),
			Orientation = StackOrientation.Horizontal,
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.End,
			Children = { ti }
		};

		// Build stack
		StackLayout stack = new StackLayout
		{
			Spacing = 0,
			Padding = new Thickness (5, 5, 5, 5),
			Orientation = StackOrientation.Horizontal,
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand,
			Children = { img, sta, stb }
		};

		View = stack;
	}
}
