// Stand-in device: the screen. It shows the visible page as text (title, then each visible element with a
// number that the commands use) and the open alerts, and sends Appearing/Disappearing as pages come and go.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Net.Mobile.Forms;

namespace ConsoleDevice
{
    public partial class Device
    {
        readonly List<object> numbered = new List<object>();
        List<Page> shown = new List<Page>();

        /// <summary>The visible page and open alerts as text; element numbers are those the commands take.</summary>
        public string Screen() => OnMain(Render);

        /// <summary>The page on top (modal stack top, else MainPage) and the pages shown inside it, outer first.
        /// With <paramref name="behind"/>, a flyout's detail counts as shown while its menu is open.</summary>
        IEnumerable<Page> ShownPages(bool behind = true)
        {
            var modals = App?.MainPage?.Navigation.ModalStack;
            var page = modals != null && modals.Count > 0 ? modals[modals.Count - 1] : App?.MainPage;
            while (page != null)
            {
                yield return page;
                switch (page)
                {
                    case FlyoutPage flyout:
                        if (flyout.IsPresented && behind) yield return flyout.Flyout;
                        page = flyout.IsPresented && !behind ? flyout.Flyout : flyout.Detail;
                        break;
                    case NavigationPage navigation: page = navigation.CurrentPage; break;
                    case TabbedPage tabs: page = tabs.CurrentPage; break;
                    case CarouselPage carousel: page = carousel.CurrentPage; break;
                    default: page = null; break;
                }
            }
        }

        /// <summary>As the platform does: pages that come into view appear, pages that leave disappear. True when anything changed.</summary>
        bool SyncShownPages()
        {
            var now = ShownPages().ToList();
            bool changed = false;
            // An exception of the app's OnAppearing/OnDisappearing is shown on the screen, as one on the main loop.
            foreach (var gone in shown.Where(p => !now.Contains(p)).Reverse().ToList())
            {
                try { gone.SendDisappearing(); } catch (System.Exception e) { Loop.Errors.Add(e); }
                changed = true;
            }
            foreach (var page in now.Where(p => !shown.Contains(p)))
            {
                page.IsPlatformEnabled = true;   // lets its DisplayAlert calls through
                try { page.SendAppearing(); } catch (System.Exception e) { Loop.Errors.Add(e); }
                changed = true;
            }
            shown = now;
            return changed;
        }

        string Render()
        {
            numbered.Clear();
            var screen = new StringBuilder();
            var pages = ShownPages(false).ToList();
            if (pages.Count == 0)
                screen.AppendLine("(blank screen)");
            else
            {
                var page = pages[pages.Count - 1];
                var bar = new List<string>();
                if (pages.OfType<NavigationPage>().Any(n => n.Navigation.NavigationStack.Count > 1) || App.MainPage.Navigation.ModalStack.Count > 0)
                    bar.Add("< back");
                if (pages.OfType<FlyoutPage>().Any()) bar.Add("= menu");
                screen.AppendLine("== " + page.Title + " ==" + (bar.Count > 0 ? "   (" + string.Join(", ", bar) + ")" : ""));
                foreach (var tabs in pages.OfType<TabbedPage>())
                    screen.AppendLine("tabs: " + string.Join("  ", tabs.Children.Select(t => Number(t) + " " + t.Title + (t == tabs.CurrentPage ? "*" : ""))));
                foreach (var item in page.ToolbarItems)
                    screen.AppendLine(Number(item) + " Toolbar: " + item.Text);
                foreach (var child in page.LogicalChildren)
                    Walk(child, screen, "");
            }
            lock (notices)
            {
                foreach (var notice in notices) screen.AppendLine("-- " + notice);
                notices.Clear();
            }
            foreach (var error in Loop.Errors) screen.AppendLine("-- app error: " + Describe(error));
            Loop.Errors.Clear();
            if (PathAsked != null) screen.AppendLine("-- the app asks: " + PathAsked + ": path FILE (path - cancels)");
            foreach (var dialog in Dialogs) screen.AppendLine(DescribeDialog(dialog));
            return screen.ToString();
        }

        /// <summary>An exception's message and the app's line where it was thrown.</summary>
        internal static string Describe(System.Exception error)
        {
            var inner = error.GetBaseException();
            var frame = new System.Diagnostics.StackTrace(inner, true).GetFrames().FirstOrDefault(f => f.GetFileName() != null);
            return inner.GetType().Name + ": " + inner.Message + (frame == null ? "" : " (" + frame.GetMethod()?.DeclaringType?.Name + "." + frame.GetMethod()?.Name + ", " + System.IO.Path.GetFileName(frame.GetFileName()) + ":" + frame.GetFileLineNumber() + ")");
        }

        string Number(object element)
        {
            numbered.Add(element);
            return "[" + numbered.Count + "]";
        }

        void Walk(Element element, StringBuilder screen, string indent)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            string tap = element is View v && Tappable(v) ? "  (tap)" : "";
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrWhiteSpace(text)) screen.AppendLine(indent + Number(label) + " " + text + tap);
                    return;
                case Button button:
                    screen.AppendLine(indent + Number(button) + " Button: " + (string.IsNullOrEmpty(button.Text) ? SourceName(button.ImageSource) : button.Text) + (button.IsEnabled ? "" : " (disabled)"));
                    return;
                case ImageButton imageButton:
                    screen.AppendLine(indent + Number(imageButton) + " ImageButton: " + SourceName(imageButton.Source));
                    return;
                case InputView input when input is Entry || input is Editor || input is SearchBar:
                    bool password = input is Entry entry && entry.IsPassword;
                    var value = password ? new string('*', input.Text?.Length ?? 0) : input.Text;
                    screen.AppendLine(indent + Number(input) + " " + input.GetType().Name + " \"" + input.Placeholder + "\"" + (password ? " (password)" : "") + ": " + value + (input.IsEnabled && !input.IsReadOnly ? "" : " (read-only)") + tap);
                    return;
                case Picker picker:
                    screen.AppendLine(indent + Number(picker) + " Picker \"" + picker.Title + "\": " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : ""));
                    screen.AppendLine(indent + "    items: " + string.Join(" | ", picker.Items.Select((item, i) => i + " " + item)));
                    return;
                case DatePicker date:
                    screen.AppendLine(indent + Number(date) + " Date: " + date.Date.ToString(string.IsNullOrEmpty(date.Format) ? "d" : date.Format));
                    return;
                case TimePicker time:
                    screen.AppendLine(indent + Number(time) + " Time: " + time.Time);
                    return;
                case Switch toggle:
                    screen.AppendLine(indent + Number(toggle) + " Switch: " + (toggle.IsToggled ? "on" : "off"));
                    return;
                case Slider slider:
                    screen.AppendLine(indent + Number(slider) + $" Slider: {slider.Value:0.##} ({slider.Minimum:0.##}..{slider.Maximum:0.##})");
                    return;
                case CheckBox check:
                    screen.AppendLine(indent + Number(check) + " CheckBox: " + (check.IsChecked ? "[x]" : "[ ]"));
                    return;
                case RadioButton radio:
                    screen.AppendLine(indent + Number(radio) + " Radio: " + (radio.IsChecked ? "(o) " : "( ) ") + radio.Content);
                    return;
                case ListView list:
                    var rows = ListRows(list).ToList();
                    screen.AppendLine(indent + Number(list) + " List: " + rows.Count + " rows (row N I)");
                    if (((IListViewController)list).HeaderElement is View header) Walk(header, screen, indent + "    ");
                    int previousGroup = -1;
                    foreach (var (row, (group, _, cell)) in rows.Select((r, i) => (i, r)))
                    {
                        if (list.IsGroupingEnabled && group != previousGroup)
                        {
                            var heading = ((TemplatedItemsList<ItemsView<Cell>, Cell>)((ITemplatedItemsList<Cell>)list.TemplatedItems).GetGroup(group)).HeaderContent;
                            screen.AppendLine(indent + "    -- " + CellText(heading) + " --");
                            previousGroup = group;
                        }
                        screen.AppendLine(indent + "    " + row + ". " + CellText(cell) + (cell.BindingContext != null && Equals(cell.BindingContext, list.SelectedItem) ? "  *" : ""));
                    }
                    if (((IListViewController)list).FooterElement is View footer) Walk(footer, screen, indent + "    ");
                    return;
                case ItemsView items:
                    var itemList = Items(items).ToList();
                    screen.AppendLine(indent + Number(items) + " List: " + itemList.Count + " rows (row N I)");
                    foreach (var (item, i) in itemList.Select((item, i) => (item, i)))
                        screen.AppendLine(indent + "    " + i + ". " + Texts(RowView(items, item)) + (items is SelectableItemsView s && Equals(item, s.SelectedItem) ? "  *" : ""));
                    if (itemList.Count == 0 && items.EmptyView != null)
                        screen.AppendLine(indent + "    " + (items.EmptyView is View empty ? Texts(empty) : items.EmptyView.ToString()));
                    return;
                case Image image:
                    // No picture is loaded or drawn. The image shows only as its source's file,
                    // address or glyph, and only when a source is set.
                    if (image.Source != null) screen.AppendLine(indent + Number(image) + " Image: " + SourceName(image.Source) + tap);
                    return;
                case WebView web:
                    // No page is loaded. The WebView shows its address, or the first 60 characters
                    // of its HTML, where a platform WebView renders the content.
                    screen.AppendLine(indent + Number(web) + " WebView: " + (web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? "html " + Shorten(html.Html) : ""));
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning) screen.AppendLine(indent + "(busy...)");
                    return;
                case ProgressBar progress:
                    screen.AppendLine(indent + Number(progress) + " Progress: " + (int)(progress.Progress * 100) + "%");
                    return;
                case ZXingScannerView scanner:
                    // No camera preview runs here. The scanner only shows whether it would scan,
                    // and the screen offers the scan command while it is on.
                    screen.AppendLine(indent + Number(scanner) + " Scanner: " + (scanner.IsScanning && scanner.IsAnalyzing ? "camera on (scan CODE)" : "off"));
                    return;
                case Xamarin.Forms.Maps.Map map:
                    // No map is drawn, only the pin count and each pin's label, address and
                    // position.
                    screen.AppendLine(indent + Number(map) + " Map: " + map.Pins.Count + " pins");
                    foreach (var pin in map.Pins) screen.AppendLine(indent + "    pin: " + pin.Label + " " + pin.Address + " (" + pin.Position + ")");
                    return;
                // A BoxView prints nothing and takes no number here, while a real screen draws it
                // as a coloured rectangle.
                case BoxView _:
                    return;
            }
            var children = element.LogicalChildren;
            if (children.Count == 0 && element is View other && !(element is Layout))
                screen.AppendLine(indent + Number(other) + " " + other.GetType().Name + tap);
            foreach (var child in children)
                Walk(child, screen, indent);
        }

        static bool Tappable(View view)
        {
            for (Element e = view; e is View v; e = e.Parent)
                if (v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) return true;
            return false;
        }

        static IEnumerable<(int Group, int Index, Cell Cell)> ListRows(ListView list)
        {
            var groups = (ITemplatedItemsList<Cell>)list.TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                for (int i = 0; i < groups.Count; i++) yield return (0, i, groups[i]);
                yield break;
            }
            for (int g = 0; g < groups.Count; g++)
            {
                var group = groups.GetGroup(g);
                for (int i = 0; i < group.Count; i++) yield return (g, i, group[i]);
            }
        }

        static IEnumerable<object> Items(ItemsView view)
        {
            var source = view.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>();
            return view is GroupableItemsView grouped && grouped.IsGrouped ? source.OfType<IEnumerable>().SelectMany(g => g.Cast<object>()) : source;
        }

        /// <summary>The view a CollectionView/CarouselView shows for an item (its template bound to the item).</summary>
        static View RowView(ItemsView view, object item)
        {
            // A fresh view is built and bound for every item on each render, so every item is
            // listed. A platform CollectionView creates views only for items in view and reuses
            // them.
            var template = view.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : view.ItemTemplate;
            var content = template?.CreateContent();
            var row = content is ViewCell cell ? cell.View : content as View ?? new Label { Text = item?.ToString() };
            row.Parent = view;
            row.BindingContext = item;
            return row;
        }

        static string CellText(Cell cell)
        {
            switch (cell)
            {
                case null: return "";
                case TextCell text: return text.Text + (string.IsNullOrEmpty(text.Detail) ? "" : " - " + text.Detail);
                case SwitchCell toggle: return toggle.Text + ": " + (toggle.On ? "on" : "off");
                case EntryCell entry: return entry.Label + ": " + entry.Text;
                case ViewCell view: return Texts(view.View);
            }
            return cell.GetType().Name;
        }

        /// <summary>The texts a row shows: its labels, buttons and fields, joined.</summary>
        static string Texts(View root)
        {
            if (root == null) return "";
            var texts = new[] { root }.Concat(root.Descendants())
                .Where(IsShown)
                .Select(e => e switch
                {
                    Label l => l.FormattedText?.ToString() ?? l.Text,
                    Button b => "[" + b.Text + "]",
                    InputView i => i.Text,
                    _ => null,
                })
                .Where(t => !string.IsNullOrWhiteSpace(t));
            return string.Join(" | ", texts);
        }

        static bool IsShown(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement v && !v.IsVisible) return false;
            return true;
        }

        static string SourceName(ImageSource source) => source switch
        {
            FileImageSource file => file.File,
            UriImageSource uri => uri.Uri?.ToString(),
            FontImageSource font => "glyph " + font.Glyph,
            null => "",
            _ => source.GetType().Name,
        };

        static string Shorten(string text) =>
            text == null ? "" : (text.Length > 60 ? text.Substring(0, 60) + "..." : text).Replace("\n", " ");

        string DescribeDialog(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    return "-- alert: " + alert.Title + "\n   " + alert.Message + "\n   " +
                        (alert.Accept != null ? "answer yes = " + alert.Accept + ", answer no = " + alert.Cancel : "answer = " + alert.Cancel);
                case ActionSheetArguments sheet:
                    return "-- choose: " + sheet.Title + "\n   " + string.Join(", ", SheetChoices(sheet).Select((c, i) => "answer " + i + " = " + c));
                case PromptArguments prompt:
                    return "-- prompt: " + prompt.Title + "\n   " + prompt.Message + " (answer TEXT, answer - cancels)";
            }
            return "";
        }
    }
}
