// Stand-in for Xamarin.Forms.Platform.Android (not served here): FormsAppCompatActivity, Forms.Init/Context,
// the renderer and effect bases the Android project derives from, ExportRendererAttribute and the colour
// and resource helpers. The platform part of Forms.Init and what LoadApplication does (show the app) are
// the stand-in device's: it sets the two hooks, Forms.Initializer and FormsAppCompatActivity.ApplicationLoaded.
// Renderers keep their element and native control; nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    /// <summary>Forms.Init on Android.</summary>
    public static class Forms
    {
        /// <summary>The platform part of Forms.Init (Device.PlatformServices, Device.Info, ...): set by the device.</summary>
        public static Action<Context, Bundle> Initializer { get; set; }

        public static bool IsInitialized { get; private set; }

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Initializer?.Invoke(activity, bundle);
            IsInitialized = true;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>Where LoadApplication hands the app: the device's screen (set by the device).</summary>
        public static Action<Xamarin.Forms.Application> ApplicationLoaded { get; set; }

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            if (application == null) throw new ArgumentNullException(nameof(application));
            Xamarin.Forms.Application.Current = application;
            application.PageAppearing += (sender, page) => PageRenderers.Attach(page, this);
            ApplicationLoaded?.Invoke(application);
        }
    }

    /// <summary>
    /// What the platform does when it shows a page: it creates the page renderer exported for the page's
    /// type or nearest base type ([assembly: ExportRenderer]) once per page and attaches it (SetElement).
    /// </summary>
    static class PageRenderers
    {
        static readonly ConditionalWeakTable<Page, PageRenderer> attached = new ConditionalWeakTable<Page, PageRenderer>();
        static Dictionary<Type, Type> exported;

        public static void Attach(Page page, Context context)
        {
            if (attached.TryGetValue(page, out _)) return;
            exported ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => a.GetCustomAttributesData())
                .Where(d => d.AttributeType == typeof(ExportRendererAttribute) && typeof(PageRenderer).IsAssignableFrom((Type)d.ConstructorArguments[1].Value))
                .GroupBy(d => (Type)d.ConstructorArguments[0].Value)
                .ToDictionary(g => g.Key, g => (Type)g.First().ConstructorArguments[1].Value);
            for (var type = page.GetType(); type != null; type = type.BaseType)
            {
                if (!exported.TryGetValue(type, out var handler)) continue;
                var renderer = (PageRenderer)Activator.CreateInstance(handler, context);
                attached.Add(page, renderer);
                renderer.SetElement(page);
                return;
            }
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class FormsEditText : EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class VisualElementRenderer<TElement> : ViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use VisualElementRenderer(Context) instead.")]
        protected VisualElementRenderer() : base(Forms.Context) { }

        public TElement Element { get; private set; }

        /// <summary>Attaches the renderer to an element (what the platform does when it shows the element).</summary>
        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null) element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use PageRenderer(Context) instead.")]
        public PageRenderer() { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ViewRenderer(Context) instead.")]
        protected ViewRenderer() { }

        public TNativeView Control { get; private set; }
        protected abstract TNativeView CreateNativeControl();
        protected void SetNativeControl(TNativeView control) { Control = control; AddView(control); }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (e.NewElement != null && Control == null) SetNativeControl(CreateNativeControl());
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use EntryRenderer(Context) instead.")]
        public EntryRenderer() { }
        protected EditText EditText => Control;
        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use EditorRenderer(Context) instead.")]
        public EditorRenderer() { }
        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use PickerRenderer(Context) instead.")]
        public PickerRenderer() { }
        protected override EditText CreateNativeControl() => new EditText(Context);
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ListViewRenderer(Context) instead.")]
        public ListViewRenderer() { }
        protected override global::Android.Widget.ListView CreateNativeControl() => new global::Android.Widget.ListView(Context);
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context) { }
        [Obsolete("This constructor is obsolete as of version 2.5. Please use WebViewRenderer(Context) instead.")]
        public WebViewRenderer() { }
        protected override global::Android.Webkit.WebView CreateNativeControl() => new global::Android.Webkit.WebView(Context);
    }

    public class CellRenderer
    {
        /// <summary>The native row of a cell.</summary>
        public global::Android.Views.View GetCell(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context) =>
            GetCellCore(item, convertView, parent, context);

        protected virtual global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context) =>
            new LinearLayout(context);
    }

    /// <summary>
    /// Nothing is overridden, so a ViewCell gets the empty LinearLayout of
    /// CellRenderer.GetCellCore, whereas the Xamarin.Forms ViewCellRenderer overrides GetCellCore
    /// to build a native view for the cell's View.
    /// </summary>
    public class ViewCellRenderer : CellRenderer { }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, global::Android.Views.View> { }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            self.IsDefault ? global::Android.Graphics.Color.Transparent :
            new global::Android.Graphics.Color((byte)(self.R * 255), (byte)(self.G * 255), (byte)(self.B * 255), (byte)(self.A * 255));

        public static Color ToColor(this global::Android.Graphics.Color color) =>
            Color.FromRgba(color.R, color.G, color.B, color.A);
    }

    public static class ResourceManager
    {
        /// <summary>A drawable of the app's resources by file name (without the image file: a 48x48 bitmap).</summary>
        public static Drawable GetDrawable(this Resources resource, string name) =>
            new BitmapDrawable(resource, global::Android.Graphics.Bitmap.CreateScaledBitmap(null, 48, 48, true));
    }
}
