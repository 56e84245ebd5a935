// Stand-in for Mono.Android's LayoutInflater: makes the views of a layout resource, the file
// Resources/layout/NAME.xml beside the app, NAME being the layout's name in the app's designer (Resource.Layout).
// A tag names the view's class: a framework widget by its name (TextView), a library's or the app's view by its full
// Java or .NET name (android.support.v7.widget.RecyclerView, magnet.mobile.droid.WebImageView); a fragment tag makes
// the fragment its class attribute names. Read attributes: android:id ("@+id/NAME", numbered by the designer's
// Resource.Id), visibility, orientation, clickable, inputType (password) and imeOptions (actionSearch).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        static Dictionary<string, Type> _types;
        readonly Context _context;

        LayoutInflater(Context context) { _context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>The layout's views; attached to the root when asked, which is then returned.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceTable.NameOf("layout", resource);
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
            if (name == null || !File.Exists(file))
                throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
            var view = Make(XElement.Load(file), root);
            if (!attachToRoot || root == null)
                return view;
            root.AddView(view);
            return root;
        }

        View Make(XElement element, ViewGroup parent)
        {
            var id = IdOf(element.Attribute(Android + "id")?.Value);
            if (element.Name.LocalName == "fragment")
            {
                var fragment = (Fragment)Activator.CreateInstance(Type((string)element.Attribute("class")));
                fragment.Id = id;
                ((Activity)_context).FragmentManager.Fragments.Add(fragment);
                var content = fragment.OnCreateView(this, parent, null) ?? new View(_context);
                content.Id = id;
                return content;
            }
            var type = Type(element.Name.LocalName);
            var view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) is ConstructorInfo withAttributes
                ? withAttributes.Invoke(new object[] { _context, new Attributes() })
                : Activator.CreateInstance(type, _context));
            view.Id = id;
            var visibility = element.Attribute(Android + "visibility")?.Value;
            view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (view is TextView text)
            {
                if (element.Attribute(Android + "inputType")?.Value is string input)
                    text.InputType = input.Contains("Password") ? InputTypes.TextVariationPassword : 0;
                if (element.Attribute(Android + "imeOptions")?.Value == "actionSearch")
                    text.ImeOptions = ImeAction.Search;
            }
            if (element.Attribute(Android + "clickable")?.Value is string clickable)
                view.Clickable = clickable == "true";
            if (view is LinearLayout linear)
                linear.Orientation = element.Attribute(Android + "orientation")?.Value == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            if (view is ViewGroup group)
                foreach (var child in element.Elements())
                    group.AddView(Make(child, group));
            return view;
        }

        /// <summary>The number of "@id/NAME" or "@+id/NAME" in the designer.</summary>
        static int IdOf(string value) =>
            value == null ? 0 : ResourceTable.Find("id", value.Substring(value.IndexOf('/') + 1));

        /// <summary>The class of a tag: the framework's widget of that name, else the class of the app's assemblies whose
        /// full name is the tag (any case), else the one named as its last part.</summary>
        static Type Type(string tag)
        {
            if (_types == null)
            {
                var types = ActivityThread.AppAssemblies.SelectMany(a => a.GetExportedTypes())
                    .Where(t => typeof(View).IsAssignableFrom(t) || typeof(Fragment).IsAssignableFrom(t)).ToList();
                _types = new Dictionary<string, Type>();
                foreach (var t in types)
                    _types.TryAdd(t.FullName.ToLowerInvariant(), t);
                foreach (var t in types)
                    _types.TryAdd(t.Name.ToLowerInvariant(), t);
            }
            var name = tag.ToLowerInvariant();
            return (name.Contains('.') ? null : new[] { "android.widget.", "android.webkit." }
                    .Select(ns => _types.GetValueOrDefault(ns + name)).FirstOrDefault(t => t != null))
                ?? _types.GetValueOrDefault(name) ?? _types.GetValueOrDefault(name.Substring(name.LastIndexOf('.') + 1))
                ?? throw new InflateException("Error inflating class " + tag);
        }

        /// <summary>A view's attributes as its layout gives them (the app's views read none).</summary>
        class Attributes : Java.Lang.Object, IAttributeSet { }
    }

    public class InflateException : Util.AndroidRuntimeException
    {
        public InflateException(string message) : base(message) { }
    }
}
