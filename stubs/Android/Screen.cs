// Stand-in for the phone's screen and touch: after each input it prints, as text, what the phone
// shows, and it takes the touches typed at it (see the README for the inputs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class Screen
    {
        /// <summary>
        /// One thing on the screen: its line, the name it is tapped by and what a tap does.
        /// </summary>
        class Shown
        {
            public string Line;
            public string[] Names;
            public Action Tap;
        }

        static readonly List<AlertArguments> alerts = new List<AlertArguments>();
        static Application application;
        static Page shownPage;
        static List<Shown> shown = new List<Shown>();
        static View pinchTarget;

        static Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, args) => alerts.Add(args));
        }

        internal static void Load(Application app)
        {
            application = app;
            shownPage = null;
            alerts.Clear();
            app.SendStart();
        }

        /// <summary>
        /// Prints what the phone shows and returns it.
        /// </summary>
        public static string Show()
        {
            var text = new StringBuilder();
            var activity = Activities.Current;
            string theme = activity?.Declared.Theme ?? "";
            bool dark = Settings.DarkMode;
            bool darkBackground = theme.Contains("DayNight") ? dark : !theme.Contains("Light");
            text.AppendLine($"[{(dark ? "dark" : "light")} mode, {(darkBackground ? "dark" : "light")} page background]");
            if (application == null)
            {
                foreach (var view in activity?.Views ?? new List<Android.Views.View>())
                {
                    text.AppendLine($"{view.GetType().Name} {view.IdName}: {view}");
                }
            }
            else
            {
                var menu = new List<Shown>();
                Page page = application.MainPage;
                if (page is MasterDetailPage flyout)
                {
                    // On a phone the renderer marks a page platform-enabled when it attaches to
                    // it; here the text screen does this for each page it prints, before reading
                    // that page's state.
                    flyout.IsPlatformEnabled = true;
                    if (flyout.IsPresented)
                    {
                        Walk(flyout.Master, menu);
                        text.AppendLine("== Menü ==");
                        menu.ForEach(s => text.AppendLine(s.Line));
                    }
                    page = flyout.Detail;
                }
                if (page is NavigationPage navigation)
                {
                    navigation.IsPlatformEnabled = true;
                    page = navigation.CurrentPage;
                }
                Appear(page);
                var detail = new List<Shown>();
                pinchTarget = null;
                Walk(page, detail);
                text.AppendLine($"== {page.Title} ==");
                detail.ForEach(s => text.AppendLine(s.Line));
                shown = menu.Concat(detail).ToList();
                if (alerts.Count > 0)
                {
                    var alert = alerts[alerts.Count - 1];
                    text.AppendLine($"== Alert: {alert.Title} ==").AppendLine(alert.Message);
                    text.AppendLine(string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => $"[{b}]")));
                }
            }
            Console.Write(text);
            return text.ToString();
        }

        /// <summary>
        /// Handles one input line, then prints and returns what the phone shows.
        /// </summary>
        public static string Input(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            bool done;
            switch (words[0])
            {
                case "menu":
                    var flyout = application?.MainPage as MasterDetailPage;
                    done = flyout != null && alerts.Count == 0;
                    if (done)
                    {
                        flyout.IsPresented = true;
                    }
                    break;
                case "tap":
                    done = Tap(argument);
                    break;
                case "pinch":
                    // One pinch is a single step of scale 0.9 or 1.1 around Point.Zero, whereas a
                    // real gesture sends many updates at the fingers' position between its start
                    // and end.
                    done = (argument == "in" || argument == "out") && Pinch(argument == "in" ? 0.9 : 1.1);
                    break;
                case "answer":
                    done = Answer(argument);
                    break;
                case "theme":
                    done = argument == "dark" || argument == "light";
                    if (done)
                    {
                        Activities.ChangeUiMode(argument == "dark");
                    }
                    break;
                default:
                    done = false;
                    break;
            }
            if (!done)
            {
                Console.WriteLine($"Nothing on the screen takes this: {line}");
            }
            Looper.RunPending();
            return Show();
        }

        /// <summary>
        /// The app is sent to sleep, which saves its properties, and leaves the screen.
        /// </summary>
        public static void Quit()
        {
            // Here sleep comes only on quit, whereas on a phone Forms sends it whenever the
            // activity is paused.
            application?.SendSleepAsync().Wait();
            application = null;
            Activities.Clear();
        }

        static bool Tap(string name)
        {
            // An open alert takes every touch; otherwise the first thing on the screen with that
            // name takes it.
            Shown target = alerts.Count > 0 ? null : shown.FirstOrDefault(s => s.Tap != null && s.Names.Contains(name));
            target?.Tap();
            return target != null;
        }

        static bool Pinch(double scale)
        {
            if (pinchTarget == null || alerts.Count > 0)
            {
                return false;
            }
            foreach (IPinchGestureController pinch in pinchTarget.GestureRecognizers.OfType<PinchGestureRecognizer>())
            {
                pinch.SendPinchStarted(pinchTarget, Point.Zero);
                pinch.SendPinch(pinchTarget, scale, Point.Zero);
                pinch.SendPinchEnded(pinchTarget);
            }
            return true;
        }

        static bool Answer(string button)
        {
            var alert = alerts.LastOrDefault();
            if (alert == null || (button != alert.Accept && button != alert.Cancel))
            {
                return false;
            }
            alerts.Remove(alert);
            alert.SetResult(button == alert.Accept);
            return true;
        }

        /// <summary>
        /// The shown page is platform-enabled, so that its alerts come through, and gets Appearing;
        /// the page it replaces gets Disappearing.
        /// </summary>
        static void Appear(Page page)
        {
            if (page == shownPage)
            {
                return;
            }
            page.IsPlatformEnabled = true;
            shownPage?.SendDisappearing();
            shownPage = page;
            page.SendAppearing();
        }

        static void Walk(Element element, List<Shown> found)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            if (pinchTarget == null && element is View pinchable
                && pinchable.GestureRecognizers.OfType<PinchGestureRecognizer>().Any())
            {
                pinchTarget = pinchable;
            }
            switch (element)
            {
                case Label label:
                    string text = label.Text ?? label.FormattedText?.ToString();
                    var taps = label.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                    found.Add(new Shown
                    {
                        Line = $"Label \"{text?.Replace("\n", "\\n")}\" {label.FontSize} {ColorName(label.TextColor)}",
                        Names = new[] { text },
                        Tap = taps.Count == 0 ? null : (Action)(() => taps.ForEach(tap => tap.SendTapped(label)))
                    });
                    return;
                case Button button:
                    found.Add(new Shown
                    {
                        Line = $"Button [{button.Text}]" + (button.IsEnabled ? "" : " disabled"),
                        Names = new[] { button.Text },
                        Tap = button.IsEnabled ? ((IButtonController)button).SendClicked : (Action)null
                    });
                    return;
                case ImageButton imageButton:
                    string help = AutomationProperties.GetHelpText(imageButton);
                    string name = AutomationProperties.GetName(imageButton);
                    found.Add(new Shown
                    {
                        Line = ImageLine("ImageButton", help ?? name, imageButton.Source),
                        Names = new[] { help, name },
                        Tap = ((IButtonController)imageButton).SendClicked
                    });
                    return;
                case Image image:
                    string description = AutomationProperties.GetHelpText(image) ?? AutomationProperties.GetName(image);
                    found.Add(new Shown { Line = ImageLine("Image", description, image.Source) });
                    return;
                case ListView list:
                    if (list.Header is Element header)
                    {
                        Walk(header, found);
                    }
                    for (int i = 0; i < list.TemplatedItems.Count; i++)
                    {
                        var cell = (ViewCell)list.TemplatedItems[i];
                        var parts = new List<Shown>();
                        Walk(cell.View, parts);
                        int row = i;
                        found.Add(new Shown
                        {
                            Line = "- " + string.Join(" | ", parts.Select(p => p.Line)),
                            Names = parts.SelectMany(p => p.Names ?? new string[0]).ToArray(),
                            Tap = () => list.NotifyRowTapped(row, cell)
                        });
                    }
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Walk(child, found);
            }
        }

        /// <summary>
        /// The kind, the description, and a file image by its drawable name, an embedded one by
        /// nothing; either is missing when it cannot be loaded.
        /// </summary>
        static string ImageLine(string kind, string description, ImageSource source)
        {
            return $"{kind}{(description == null ? "" : $" \"{description}\"")} {ImageText(source)}".TrimEnd();
        }

        static string ImageText(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    // A file image counts as shown only if its file lies under Resources/drawable
                    // beside the program, while Android resolves the name among the packaged
                    // drawable resources.
                    bool packaged = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", file.File));
                    return packaged ? file.File : $"{file.File} missing";
                case StreamImageSource stream:
                    using (var data = stream.Stream(CancellationToken.None).Result)
                    {
                        return data == null ? "missing" : "";
                    }
                default:
                    return "missing";
            }
        }

        static string ColorName(Color color)
        {
            var named = typeof(Color).GetFields().FirstOrDefault(f => f.IsStatic && f.FieldType == typeof(Color) && color.Equals(f.GetValue(null)));
            return color.IsDefault ? "Default" : named?.Name ?? color.ToHex();
        }
    }
}
