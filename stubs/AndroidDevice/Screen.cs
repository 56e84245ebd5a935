// The phone's screen as text, and the finger on it. Shown are the activity on top, the notifications in the
// status bar, the Forms activity's shown page (the top modal page, else the main page
// down through its navigation page, with Rg.Plugins.Popup's popups above it) or a native activity's window (its action
// bar with the options menu, then its content), and Android dialogs on top. Each
// visible element is a line: kind, x:Name (a native view's id name), "text" (a web view's: its HTML's text) and its state, indented under its container. Items of lists
// are built from their templates (native lists: the views their adapters made); a web view of a URL shows its page's text and links (Browser.cs); a map its markers. Only the topmost layer
// (dialog, popup, page) and the status bar take touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Forms;
using NativeView = Android.Views.View;

namespace AndroidDevice
{
    class Screen
    {
        record Line(object Target, string Text, string Name, string Shown, int Depth, int Layer);
        record Item(Element Owner, int Index, object Value);

        readonly List<Line> _lines = new List<Line>();
        readonly Dictionary<object, Item> _items = new Dictionary<object, Item>();
        readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> _itemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        int _layer;
        string _printed;

        public void Print() => Console.Write(_printed = Render());

        public void PrintIfChanged()
        {
            var text = Render();
            if (text != _printed)
                Print();
        }

        string Render()
        {
            _lines.Clear();
            _items.Clear();
            _layer = 0;
            var activity = ActivityThread.Top;
            Add(null, activity == null ? "(home screen: the app is not running)" : $"== {activity.GetType().Name} ==", 0);
            foreach (var notification in ActivityThread.Notifications.Values)
                Add(notification, $"[notification] \"{notification.ContentText}\"", 0, notification.ContentText);
            _layer = 1;
            if (activity is FormsAppCompatActivity forms)
            {
                var page = forms.ShownPages().LastOrDefault();
                if (page != null)
                    Walk(page, 0);
                foreach (var popup in PopupNavigation.Instance.PopupStack)
                {
                    _layer++;
                    Walk(popup, 0);
                }
            }
            else if (activity?.Window.DecorView is NativeView window)
                Walk(window, 0);
            foreach (var dialog in ActivityThread.Dialogs)
            {
                _layer++;
                Add(dialog, "[dialog]", 0);
                Walk(dialog.Window.DecorView, 1);
            }
            return string.Join("\n", _lines.Select(l => new string(' ', 2 * l.Depth) + l.Shown)) + "\n\n";
        }

        void Add(object target, string shown, int depth, string text = null, string name = null) =>
            _lines.Add(new Line(target, text, name, shown, depth, _layer));

        void Walk(Element element, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            var line = Describe(element, out var text);
            if (line != null)
                Add(element, line, depth++, text, element.StyleId);
            if (element is WebView web)
                foreach (var label in Browser.Of(web).Content)
                    Walk(label, depth);
            if (element is Page page)
                foreach (var toolbarItem in page.ToolbarItems)
                {
                    Add(toolbarItem, $"ToolbarItem \"{toolbarItem.Text}\"", depth, toolbarItem.Text);
                    if (ActionView(toolbarItem) is NativeView actionView)
                        Walk(actionView, depth + 1);
                }
            if (element is Xamarin.Forms.Maps.Map map)
                foreach (var pin in map.Pins)
                    Add(pin, $"Pin \"{pin.Label}\"", depth, pin.Label);
            if (element is ListView list)
            {
                var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                for (int i = 0; i < cells.Count; i++)
                    AddItem(list, i, cells[i].BindingContext, cells[i], depth);
            }
            else if (element is ItemsView items)
            {
                int i = 0;
                foreach (var value in items.ItemsSource ?? Array.Empty<object>())
                {
                    // A grouped view shows each group's header, then the group's items.
                    if (items is GroupableItemsView { IsGrouped: true } grouped)
                    {
                        Walk(ItemView(items, value, grouped.GroupHeaderTemplate), depth);
                        foreach (var child in (System.Collections.IEnumerable)value)
                            AddItem(items, i++, child, ItemView(items, child, items.ItemTemplate), depth);
                        continue;
                    }
                    if (value != null)
                        AddItem(items, i, value, ItemView(items, value, items.ItemTemplate), depth);
                    i++;
                }
            }
            else
                foreach (var child in ((IElementController)element).LogicalChildren)
                    Walk(child, depth);
        }

        void AddItem(Element owner, int index, object value, Element view, int depth)
        {
            _items[view] = new Item(owner, index, value);
            Add(view, $"Item {index}", depth);
            if (view is ViewCell viewCell)
                Walk(viewCell.View, depth + 1);
            else if (view is View itemView)
                Walk(itemView, depth + 1);
        }

        /// <summary>The view of a collection's item (or group header), made once from its template with the item as binding context.</summary>
        View ItemView(ItemsView items, object value, DataTemplate itemTemplate)
        {
            var views = _itemViews.GetOrCreateValue(items);
            if (!views.TryGetValue(value, out var view))
            {
                view = itemTemplate?.CreateContent() as View ?? new Label { Text = value.ToString() };
                view.BindingContext = value;
                view.Parent = items;
                views[value] = view;
            }
            return view;
        }

        /// <summary>The element's line, or null for a container with no name, text or touch of its own.</summary>
        static string Describe(Element element, out string text)
        {
            text = element switch
            {
                Label label => label.Text,
                Button button => button.Text,
                InputView input => input.Text,
                Page page => page.Title,
                Picker picker => picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null,
                WebView { Source: HtmlWebViewSource html } => System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(
                    System.Text.RegularExpressions.Regex.Replace(html.Html ?? "", "<[^>]*>", " "), @"\s+", " ").Trim()),
                _ => null,
            };
            var state = element switch
            {
                Entry entry when string.IsNullOrEmpty(entry.Text) && !string.IsNullOrEmpty(entry.Placeholder) => $" placeholder \"{entry.Placeholder}\"",
                Editor editor when string.IsNullOrEmpty(editor.Text) && !string.IsNullOrEmpty(editor.Placeholder) => $" placeholder \"{editor.Placeholder}\"",
                SearchBar search when string.IsNullOrEmpty(search.Text) && !string.IsNullOrEmpty(search.Placeholder) => $" placeholder \"{search.Placeholder}\"",
                Switch toggle => toggle.IsToggled ? " on" : " off",
                CheckBox check => check.IsChecked ? " [x]" : " [ ]",
                Picker picker => $" of [{string.Join(", ", picker.Items)}]" + (text == null ? $" title \"{picker.Title}\"" : ""),
                DatePicker date => " " + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                Image image => Source(image.Source),
                ImageButton image => Source(image.Source),
                WebView web => web.Source is UrlWebViewSource url ? $" ({url.Url})" : web.Source is HtmlWebViewSource ? " (html)" : "",
                ActivityIndicator busy => busy.IsRunning ? " (running)" : null,
                _ => "",
            };
            if (state == null)
                return null;
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                state += " (tap)";
            if (element is VisualElement visual && !visual.IsEnabled)
                state += " (disabled)";
            bool shown = element.StyleId != null || text != null || state.Length > 0 || element is Page || element is IButtonController || element is InputView;
            if (!shown)
                return null;
            if (element is Entry { IsPassword: true } && text != null)
                text = new string('*', text.Length);
            return element.GetType().Name + (element.StyleId != null ? " " + element.StyleId : "") + (text != null ? $" \"{Flat(text)}\"" : "") + state;
        }

        static string Source(ImageSource source) => source switch
        {
            FileImageSource file => $" ({file.File})",
            UriImageSource uri => $" ({uri.Uri})",
            StreamImageSource stream when Resource(stream) is string name => $" ({name})",
            _ => "",
        };

        /// <summary>The file name of an image that ImageSource.FromResource loads (the closures of its stream hold the resource name).</summary>
        static string Resource(StreamImageSource stream)
        {
            object target = stream.Stream?.Target;
            if (target?.GetType().GetField("stream")?.GetValue(target) is Delegate inner)
                target = inner.Target;
            var name = target?.GetType().GetField("resource")?.GetValue(target) as string;
            return name == null ? null : string.Join(".", name.Split('.').TakeLast(2));
        }

        /// <summary>One line; icon-font glyphs (private use characters) as \uXXXX.</summary>
        static string Flat(string text) => string.Concat(text.Replace("\r", "").Replace("\n", "\\n")
            .Select(c => c >= '\uE000' && c <= '\uF8FF' ? $"\\u{(int)c:x4}" : c.ToString()));

        void Walk(NativeView view, int depth)
        {
            if (view.Visibility != Android.Views.ViewStates.Visible)
                return;
            var line = Describe(view, out var text, out var name);
            if (line != null)
                Add(view, line, depth++, text, name);
            if (view is Android.Webkit.WebView web)
                foreach (var label in Browser.Of(web).Content)
                    Walk(label, depth);
            if (view is Android.Gms.Maps.MapView map)
                foreach (var marker in map.Markers)
                    Add(marker, string.Format(CultureInfo.InvariantCulture, "Marker \"{0}\" ({1},{2})", marker.Title, marker.Position.Latitude, marker.Position.Longitude), depth, marker.Title);
            if (MenuOf(view) is Android.Views.IMenu menu)
                for (int i = 0; i < menu.Size() && i < ((Android.Views.ViewGroup)view).ChildCount; i++)
                {
                    // A menu's item: its title, over its action view if it has one.
                    var item = menu.GetItem(i);
                    var itemView = ((Android.Views.ViewGroup)view).GetChildAt(i);
                    Add(itemView, $"MenuItem \"{item}\"", depth, item.ToString(), "MenuItem");
                    if (item.ActionView != null)
                        Walk(itemView, depth + 1);
                }
            else if (view is Android.Views.ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                {
                    var child = group.GetChildAt(i);
                    if (IsList(group) && child.Visibility == Android.Views.ViewStates.Visible)
                    {
                        Add(child, $"Item {i}" + ((group as Android.Widget.ListView)?.IsItemChecked(i) == true ? " [x]" : ""), depth);
                        Walk(child, depth + 1);
                    }
                    else
                        Walk(child, depth);
                }
        }

        /// <summary>The menu whose items a bar shows as its children.</summary>
        static Android.Views.IMenu MenuOf(NativeView view) => (view as Android.Widget.Toolbar)?.Menu ?? (view as Android.Support.Design.Widget.BottomNavigationView)?.Menu;

        /// <summary>A view whose children are the items its adapter made.</summary>
        static bool IsList(NativeView view) => view is Android.Widget.ListView || view is Android.Support.V7.Widget.RecyclerView || view is Android.Support.V4.View.ViewPager;

        /// <summary>A native view's line: its kind, id name, text and state; null for a container with no id.</summary>
        static string Describe(NativeView view, out string text, out string name)
        {
            string id = null;
            try { id = view.Id == 0 ? null : view.Context.Resources.GetResourceEntryName(view.Id); }
            catch (Android.Content.Res.Resources.NotFoundException) { }
            var kind = view.GetType().Name;
            name = id ?? kind;
            text = view switch
            {
                Android.Widget.TextView label => label.Text,
                Android.Widget.Toolbar bar => bar.Title,
                Android.Widget.NumberPicker picker => picker.Value.ToString(CultureInfo.InvariantCulture),
                Android.Widget.RatingBar rating => rating.Rating.ToString(CultureInfo.InvariantCulture),
                Android.Widget.DatePicker date => new DateTime(date.Year, date.Month + 1, date.DayOfMonth).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                Android.Widget.TimePicker time => $"{time.Hour:D2}:{time.Minute:D2}",
                _ => null,
            };
            var state = view switch
            {
                Android.Widget.TextView field when string.IsNullOrEmpty(field.Text) && !string.IsNullOrEmpty(field.Hint) => $" hint \"{field.Hint}\"",
                Android.Widget.Switch or Android.Widget.ToggleButton => ((Android.Widget.CompoundButton)view).Checked ? " on" : " off",
                Android.Widget.CompoundButton check => check.Checked ? " [x]" : " [ ]",
                Android.Widget.Spinner spinner when spinner.Adapter != null => " of [" + string.Join(", ", Enumerable.Range(0, spinner.Adapter.Count)
                    .Select(i => TextOf(spinner.Adapter.GetView(i, null, spinner)))) + "]",
                Android.Widget.NumberPicker picker => $" of {picker.MinValue}..{picker.MaxValue}",
                Android.Widget.ImageView image when image.Drawable?.ToString() is string shows => $" ({shows})",
                Android.Gms.Maps.MapView map when map.ToString() is string camera => $" ({camera})",
                Android.Webkit.WebView web when web.Url != null => $" ({web.Url})",
                _ => "",
            };
            if (!view.Enabled)
                state += " (disabled)";
            if (view.Selected)
                state += " (selected)";
            if (id == null && text == null && state.Length == 0 && !(view is Android.Widget.TextView || view is Android.Widget.ProgressBar))
                return null;
            if (view is Android.Widget.TextView { InputType: var type } && type.HasFlag(Android.Text.InputTypes.TextVariationPassword) && text != null)
                text = new string('*', text.Length);
            return kind + (id != null ? " " + id : "") + (text != null ? $" \"{Flat(text)}\"" : "") + state;
        }

        /// <summary>The first text of a view or of the views in it.</summary>
        static string TextOf(NativeView view) => view is Android.Widget.TextView label ? label.Text
            : view is Android.Views.ViewGroup group ? Enumerable.Range(0, group.ChildCount).Select(i => TextOf(group.GetChildAt(i))).FirstOrDefault(t => t != null) : null;

        /// <summary>The elements named NAME (x:Name, then visible text, then text containing it, then an image by its source) in the top layer or the status bar, best first.</summary>
        List<Line> Matches(string name)
        {
            Render();
            int top = _lines.Max(l => l.Layer);
            var touchable = _lines.Where(l => l.Target != null && (l.Layer == top || l.Layer == 0)).ToList();
            var lines = touchable.Where(l => l.Name == name)
                .Concat(touchable.Where(l => l.Text == name))
                .Concat(touchable.Where(l => string.Equals(l.Text, name, StringComparison.OrdinalIgnoreCase)))
                .Concat(touchable.Where(l => l.Text != null && l.Text.Contains(name, StringComparison.OrdinalIgnoreCase)))
                .Concat(touchable.Where(l => l.Target is Image && l.Shown.Contains(name, StringComparison.OrdinalIgnoreCase)))
                .Distinct().ToList();
            if (lines.Count == 0)
                Console.WriteLine($"? no \"{name}\" to touch on the screen");
            return lines;
        }

        /// <summary>The element named NAME when it is of the kind wanted, else the first of that kind in the nearest container around it (the entry or picker of a row, named by its label).</summary>
        object Find(string name, Func<object, bool> wanted)
        {
            var target = Matches(name).FirstOrDefault()?.Target;
            for (var container = target; container != null && !wanted(target); container = ParentOf(container))
            {
                var near = _lines.FirstOrDefault(l => wanted(l.Target) && Within(l.Target, container));
                if (near != null)
                    return near.Target;
            }
            return target;
        }

        /// <summary>The element's or native view's container.</summary>
        static object ParentOf(object target) => target is Element element ? element.Parent : (target as NativeView)?.Parent;

        static bool Within(object element, object container)
        {
            for (; element != null; element = ParentOf(element))
                if (element == container)
                    return true;
            return false;
        }

        /// <summary>The touch goes to the first element named NAME that takes it, of those named as the best match is (by x:Name, else by the same text).</summary>
        public void Tap(string name)
        {
            var lines = Matches(name);
            var best = lines.FirstOrDefault();
            if (best != null && !lines.Where(l => l == best || (best.Name == name ? l.Name == name : best.Text != null && l.Text == best.Text)).Any(l => Touch(l.Target)))
                Console.WriteLine($"? \"{name}\" does nothing when tapped");
        }

        bool Touch(object target)
        {
            if (target is Notification notification)
            {
                if (notification.AutoCancel)
                    ActivityThread.Notifications.Remove(ActivityThread.Notifications.First(n => n.Value == notification).Key);
                notification.ContentIntent?.Send();
                return true;
            }
            // A native view's touch goes up to the nearest view that takes it; a list's item tells the list it was clicked.
            for (var view = target as NativeView; view != null; view = view.Parent)
            {
                // Both events carry zero times and the point (0, 0), which is the view's own
                // top-left corner. A real finger's events carry the time and place of the touch.
                if (view.DispatchTouchEvent(Android.Views.MotionEvent.Obtain(0, 0, Android.Views.MotionEventActions.Down, 0, 0, 0))
                    | view.DispatchTouchEvent(Android.Views.MotionEvent.Obtain(0, 0, Android.Views.MotionEventActions.Up, 0, 0, 0)))
                    return true;
                if (view.Parent is Android.Widget.ListView list)
                {
                    // Here the child's index serves as both position and id. Android's ListView
                    // passes the first visible position plus that index, and the adapter's item
                    // id. The two agree only while the list is scrolled to its top and its ids
                    // equal positions.
                    list.PerformItemClick(view, IndexOf(list, view), IndexOf(list, view));
                    return true;
                }
            }
            // The touch goes to the element, else to the nearest container that takes it; a carousel first shows the item.
            for (var element = target as Element; element != null; element = element.Parent)
                if (_items.TryGetValue(element, out var shown) && shown.Owner is CarouselView carousel)
                    carousel.Position = shown.Index;
            for (var element = target as Element; element != null && !(element is Page && element != target); element = element.Parent)
            {
                if (element is VisualElement visual && !visual.IsEnabled)
                    break;
                var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (element is IButtonController button)
                    button.SendClicked();
                else if (tap != null)
                    tap.SendTapped((View)element);
                else if (element is Switch toggle)
                    toggle.IsToggled = !toggle.IsToggled;
                else if (element is CheckBox check)
                    check.IsChecked = !check.IsChecked;
                else if (element is ToolbarItem barItem && ActionView(barItem) is NativeView actionView)
                    return actionView.PerformClick();
                else if (element is ToolbarItem toolbarItem)
                    ((IMenuItemController)toolbarItem).Activate();
                else if (element is Xamarin.Forms.Maps.Pin pin)
                    pin.SendMarkerClick();
                else if (_items.TryGetValue(element, out var item))
                    TapItem(item, element);
                else
                    continue;
                return true;
            }
            return false;
        }

        static int IndexOf(Android.Views.ViewGroup group, NativeView child) => Enumerable.Range(0, group.ChildCount).First(i => group.GetChildAt(i) == child);

        /// <summary>A long press on NAME: a list's item tells the list.</summary>
        public void Hold(string name)
        {
            var target = Matches(name).FirstOrDefault()?.Target;
            for (var view = target as NativeView; view != null; view = view.Parent)
                if (view.Parent is Android.Widget.ListView list && list.PerformItemLongClick(view, IndexOf(list, view), IndexOf(list, view)))
                    return;
            if (target != null)
                Console.WriteLine($"? \"{name}\" does nothing when held");
        }

        static NativeView ActionView(ToolbarItem item) => (ActivityThread.Top as FormsAppCompatActivity)?.ActionView(item);

        void TapItem(Item item, Element view)
        {
            if (item.Owner is ListView list)
                list.NotifyRowTapped(item.Index, view as Cell);
            else if (item.Owner is SelectableItemsView selectable && selectable.SelectionMode == SelectionMode.Single)
                selectable.SelectedItem = item.Value;
            else
                Console.WriteLine($"? item {item.Index} does nothing when tapped");
        }

        static bool IsInput(object target) => target is InputView || target is DatePicker || target is Android.Widget.EditText
            || target is Android.Widget.DatePicker || target is Android.Widget.TimePicker || target is Android.Widget.NumberPicker;

        public void Type(string name, string text)
        {
            switch (Find(name, IsInput))
            {
                case InputView input:
                    Focus(input, true);
                    input.Text = text;
                    Focus(input, false);
                    break;
                case Android.Widget.EditText field when field.Enabled:
                    field.RequestFocus();
                    // The text is set in one step, so text watchers see a single change. A
                    // keyboard changes the text one character at a time.
                    field.Text = text;
                    break;
                case Android.Widget.DatePicker picker when DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day):
                    picker.UpdateDate(day.Year, day.Month - 1, day.Day);
                    break;
                case Android.Widget.TimePicker picker when TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time):
                    picker.Hour = time.Hours;
                    picker.Minute = time.Minutes;
                    break;
                case Android.Widget.NumberPicker picker when int.TryParse(text, out var number):
                    picker.Value = number;
                    break;
                case DatePicker date when DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value):
                    date.Date = value;
                    break;
                case Xamarin.Forms.GoogleMaps.Map map when text.Split(',') is [var lat, var lon]:
                    // "lat,lon": the finger drags the map until its centre is there.
                    var span = map.VisibleRegion;
                    map.MoveToRegion(new Xamarin.Forms.GoogleMaps.MapSpan(new Xamarin.Forms.GoogleMaps.Position(
                        double.Parse(lat, CultureInfo.InvariantCulture), double.Parse(lon, CultureInfo.InvariantCulture)), span?.LatitudeDegrees ?? 0.01, span?.LongitudeDegrees ?? 0.01));
                    break;
                case null:
                    break;
                default:
                    Console.WriteLine($"? cannot type \"{text}\" into \"{name}\"");
                    break;
            }
        }

        public void Pick(string name, int index)
        {
            var target = Find(name, t => t is Picker || t is CarouselView || _items.Values.Any(i => i.Owner == t) || t is Android.Widget.Spinner
                || t is Android.Widget.NumberPicker || t is Android.Widget.RatingBar || (t is NativeView list && IsList(list)));
            var item = _items.FirstOrDefault(i => i.Value.Owner == target && i.Value.Index == index);
            if (target is Android.Widget.Spinner spinner && index >= 0 && index < (spinner.Adapter?.Count ?? 0))
                spinner.SetSelection(index);
            else if (target is Android.Widget.NumberPicker number && index >= 0 && number.MinValue + index <= number.MaxValue)
                number.Value = number.MinValue + index;
            else if (target is Android.Widget.RatingBar rating)
                rating.Rating = index;
            else if (target is Android.Support.V4.View.ViewPager pager && index >= 0 && index < pager.ChildCount)
                pager.SetCurrentItem(index, true);
            else if (target is Android.Views.ViewGroup group && IsList(group) && index >= 0 && index < group.ChildCount)
                Touch(group.GetChildAt(index));
            else if (target is Picker picker && index >= 0 && index < picker.Items.Count)
            {
                Focus(picker, true);
                picker.SelectedIndex = index;
                Focus(picker, false);
            }
            else if (target is CarouselView carousel)
                carousel.Position = index;
            else if (item.Value != null)
                TapItem(item.Value, (Element)item.Key);
            else if (target != null)
                Console.WriteLine($"? \"{name}\" has no item {index}");
        }

        /// <summary>The keyboard's enter (search, done) key on the input named NAME.</summary>
        public void Enter(string name)
        {
            switch (Find(name, IsInput))
            {
                case SearchBar search:
                    ((ISearchBarController)search).OnSearchButtonPressed();
                    break;
                case Entry entry:
                    entry.SendCompleted();
                    break;
                case Android.Widget.EditText field:
                    field.OnEditorAction(field.ImeOptions);
                    break;
                case null:
                    break;
                default:
                    Console.WriteLine($"? \"{name}\" takes no enter key");
                    break;
            }
        }

        static void Focus(VisualElement element, bool focused) => element.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);

        /// <summary>The back key goes to the top dialog, else the top popup, else the activity.</summary>
        public void Back()
        {
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (ActivityThread.Dialogs.Count > 0)
                ActivityThread.Dialogs.Last().OnBackPressed();
            else if (popup != null && ActivityThread.Top is FormsAppCompatActivity)
            {
                // A popup closes unless its page handles the key itself.
                bool own = popup.GetType().GetMethod("OnBackButtonPressed", BindingFlags.NonPublic | BindingFlags.Instance).DeclaringType != typeof(Page);
                if (!(own && popup.SendBackButtonPressed()))
                    PopupNavigation.Instance.PopAsync();
            }
            else
                ActivityThread.Top?.OnBackPressed();
        }

        /// <summary>The camera reads a QR code: a shown scanner page reports it from the camera's thread.</summary>
        public void Scan(string text)
        {
            if ((ActivityThread.Top as FormsAppCompatActivity)?.ShownPages().LastOrDefault() is ZXingScannerPage scanner)
                ActivityThread.RunInBackground(() => scanner.RaiseScanResult(new ZXing.Result(text, null, null, ZXing.BarcodeFormat.QR_CODE)));
            else
                Console.WriteLine("? no scanner on the screen");
        }
    }
}
