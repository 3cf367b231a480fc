using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SytaNor.Models;

namespace SytaNor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ItemContentPage : ContentPage
	{
		enum Disable // Indentifier for enabling and distingushing the Previous - and Next-Button
		{
			Previous, Next, Both
		}
		int itemId;
		int itemPage;
		/// <summary>
		/// Slots 0-7 hold subtitle and text labels in the order they are added, at most two per
		/// loop pass over four passes; slot 8 is kept for the intro.
		/// </summary>
		Label[] label = new Label[9];
		Image[] image = new Image[NavContentElements.Amount];
		int labelAddedCounter;

		public ItemContentPage(NavItem content, int maxPage)
		{
			if (content == null)
			{
				throw new ArgumentNullException();
			}

			itemId = content.Id;
			itemPage = content.Page;

			InitializeComponent();

			InitializeContentElements(content);
			Element_Content_Disable(content);

			// Page 1 of several disables Previous, the last of several disables Next, and a single
			// page disables both; middle pages keep both buttons.
			if (content.Page == 1 && content.Page < maxPage) 
			{
				Button_PreviousNext_Disable(Disable.Previous);
			} 
			else if (content.Page == maxPage && maxPage > 1) 
			{
				Button_PreviousNext_Disable(Disable.Next);
			}
			else if(content.Page == maxPage && maxPage == 1) 
			{
				Button_PreviousNext_Disable(Disable.Both);
			}
			BindingContext = content;

			// Toolbar visibility for contact page, only in menu Menu Allgemein Info
			if (content.Id == (int)NavContentElements.NavigationItems.Service) {
				buttonContact.IsVisible = true;
			}
		}
		/// <summary>
		///  Reset font size of items
		/// </summary>
		protected override void OnDisappearing()
		{
			// The size is shared through NavContentElements, so it is set back to 16 here or the
			// next page would begin from the zoomed value.
			NavContentElements.ContentTextFontSize = NavContentElements.ContentTextFontSizeDefault;
		}
		/// <summary>
		/// Fill items
		/// </summary>
		/// <param name="content"></param>
		void InitializeContentElements(NavItem content)
		{
			if (!string.IsNullOrWhiteSpace(content.Intro))
			{
				label[8] = new Label
				{
					Text = content.Intro,
					Style = (Style) Application.Current.Resources["contentText"]
				};
				contentLayout.Children.Add(label[8]);
			}
			for (int i = 0; i < NavContentElements.Amount; i++)
			{
				// An image, a subtitle and a text are added for each index, so the four sections
				// appear in order and any blank part is left out.
				if (!string.IsNullOrWhiteSpace(content.ImageUrl[i]))
				{
					image[i] = new Image
					{
						Source = content.Image[i],
						Aspect = Aspect.AspectFit
					};
					if (!string.IsNullOrWhiteSpace(content.ImageUrl[i]))
					{
						AutomationProperties.SetName(image[i], "Bild");
						AutomationProperties.SetHelpText(image[i], content.ImageDescription[i]);
					}
					contentLayout.Children.Add(image[i]);
				}
				// Add image, title and content in ascending order
				if (!string.IsNullOrWhiteSpace(content.SubTitle[i]))
				{
					label[labelAddedCounter] = new Label
					{
						Text = content.SubTitle[i],
						Style = (Style)Application.Current.Resources["redTitleText"],
						HorizontalTextAlignment = TextAlignment.Start
					};
					contentLayout.Children.Add(label[labelAddedCounter]);
					labelAddedCounter++;
				}
				if (!string.IsNullOrWhiteSpace(content.Content[i]))
				{
					label[labelAddedCounter] = new Label
					{
						Text = content.Content[i],
						Style = (Style)Application.Current.Resources["contentText"],
						HorizontalTextAlignment = TextAlignment.Start
					};
					contentLayout.Children.Add(label[labelAddedCounter]);
					labelAddedCounter++;
				}
			}
		}
		/// <summary>
		/// Disable elements if string is empty
		/// </summary>
		/// <param name="content"></param>
		void Element_Content_Disable(NavItem content)
		{
			if (string.IsNullOrWhiteSpace(content.ImageTopUrl))
			{
				imageTop.IsVisible = false;
			}
			if (string.IsNullOrWhiteSpace(content.ImageBottomUrl))  
			{
				imageBottom.IsVisible = false;
			}
		}
		/// <summary>
		/// Disable Button 'Previous' and 'Next' on first and last site
		/// </summary>
		/// <param name="mode"></param>
		void Button_PreviousNext_Disable(Disable mode)
		{
			// Both mode passes the two checks in the first round; Previous and Next break after
			// their own button, so the second round only repeats settings already made.
			for (int i = 0; i < 2; i++)
			{
				if (mode == Disable.Previous || mode == Disable.Both) // Previous button
				{
					btnPrevious.IsEnabled = false;
					btnPrevious.BackgroundColor = Color.Transparent;
					btnPrevious.TextColor = Color.Transparent;
					// Clearing text and colours as well as disabling keeps the button's space in
					// the row, so the title stays centred between the two sides.
					btnPrevious.Text = "";
					if (mode == Disable.Previous) break;
				}
				if (mode == Disable.Next || mode == Disable.Both) // Next button
				{
					btnNext.IsEnabled = false;
					btnNext.BackgroundColor = Color.Transparent;
					btnNext.TextColor = Color.Transparent;
					btnNext.Text = "";
					if (mode == Disable.Next) break;
				}
			}
		}
		/// <summary>
		/// Zooming - Zoom in or zoom out text content elements
		/// </summary>
		void PinchGestureRecognizer_PinchUpdated(System.Object sender, Xamarin.Forms.PinchGestureUpdatedEventArgs e)
		{
			if (e.Status == GestureStatus.Running)
			{
				if (e.Scale >= 1)              //zoom in
				{
					try
					{
						// The shared size stays within 14 to 30 and moves by one per Running
						// event, so one pinch can step several points; the other labels move in
						// step with it.
						if (NavContentElements.ContentTextFontSize < 30)
						{
							NavContentElements.ContentTextFontSize++;
							labelFullTitle.FontSize = labelFullTitle.FontSize + 1;
							for(int i = 0; i< labelAddedCounter; i++)
							{ // Index labelAddedCounter is greatest index of added labels
								label[i].FontSize = label[i].FontSize + 1;
							}
							// label[8] exists only when the intro was non-blank, so without it
							// this throws and the empty catch skips that step, with the other
							// labels already resized.
							label[8].FontSize = label[8].FontSize + 1;
						}
					}
					catch 
					{
					}
				}
				else if(e.Scale < 1)           //zoom out
				{
					try
					{
						if (NavContentElements.ContentTextFontSize > 14)
						{
							NavContentElements.ContentTextFontSize--;
							labelFullTitle.FontSize = labelFullTitle.FontSize - 1;
							for (int i = 0; i < labelAddedCounter; i++)
							{ // Index labelAddedCounter is greatest index of added labels
								label[i].FontSize = label[i].FontSize - 1;
							}
							label[8].FontSize = label[8].FontSize - 1;
						}
					}
					catch 
					{
					}
				}
			}
		}
		/// <summary>
		/// Decrease site index
		/// </summary>
		void Button_Clicked_Previous(object sender, EventArgs e)
		{
			// Each step builds a new MainPage for the same item and the neighbouring page number,
			// replacing this page instead of pushing onto a stack.
			Application.Current.MainPage = new MainPage(null, itemId, --itemPage);
		}
		/// <summary>
		/// Open contact page
		/// </summary>
		void Button_Contact_Clicked(object sender, EventArgs e)
		{
			// Close content page and open contact page
			Application.Current.MainPage = new MainPage(new ContactPage(), -1, -1);
		}
		/// <summary>
		/// Increase site index
		/// </summary>
		void Button_Clicked_Next(object sender, EventArgs e)
		{
			Application.Current.MainPage = new MainPage(null, itemId, ++itemPage);
		}
	}
}
