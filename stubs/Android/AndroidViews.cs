// Stand-in for Mono.Android's UI side (Android.Views, Android.Widget, Android.Graphics(.Drawables),
// Android.Text, Android.Webkit): the members the renderers and platform services call. Nothing is drawn:
// views keep the values set on them (text, sizes, visibility, colours) and measure text as lines of 40
// characters.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum ImportantForAccessibility { Auto = 0, Yes = 1, No = 2 }
    public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }
    public enum ScrollbarStyles { InsideOverlay = 0, InsideInset = 16777216 }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    [Flags] public enum GravityFlags { Left = 3, Right = 5, CenterVertical = 16, Center = 17 }
    [Flags] public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public class InputEvent : Java.Lang.Object { }
    public class KeyEvent : InputEvent { }

    public class MotionEvent : InputEvent
    {
        public MotionEventActions Action { get; set; }
        public MotionEventActions ActionMasked => Action;
        public float X { get; set; }
        public float GetX() => X;
    }

    public interface IViewParent
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new View(null);
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public Resources Resources => Context?.Resources ?? new Resources();
        public int Id { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewStates Visibility { get; set; }
        public string ContentDescription { get; set; }
        public bool Focusable { get; set; } = true;
        public bool FocusableInTouchMode { get; set; }
        public ImportantForAccessibility ImportantForAccessibility { get; set; }
        public Drawable Background { get; set; }
        public OverScrollMode OverScrollMode { get; set; }
        public ScrollbarStyles ScrollBarStyle { get; set; }
        public bool VerticalScrollBarEnabled { get; set; }
        public int Width { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int MinimumHeight { get; private set; }
        public int MeasuredHeight { get; protected set; }
        public IntPtr WindowToken => IntPtr.Zero;
        internal IOnTouchListener TouchListener { get; private set; }

        public event EventHandler Click;
        /// <summary>A tap on the view: what the phone does when the user touches it.</summary>
        public bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return Click != null; }

        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public void SetBackground(Drawable background) => Background = background;
        [Obsolete("deprecated")] public void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetOnTouchListener(IOnTouchListener listener) => TouchListener = listener;
        public void ClearFocus() { }
        /// <summary>
        /// Measure computes nothing here, so MeasuredHeight keeps its value (0 unless a subclass
        /// sets it), where Android runs onMeasure.
        /// </summary>
        public virtual void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected void InitializeScrollbars(TypedArray a) { }
        protected virtual void OnConfigurationChanged(Configuration newConfig) { }

        public T FindViewById<T>(int id) where T : View => FindView(id) as T;
        internal virtual View FindView(int id) => Id == id ? this : null;

        public interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
            internal static int GetSize(int spec) => spec & 0x3FFFFFFF;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }

        public virtual void AddView(View child) { children.Add(child); child.Parent = this; }
        /// <summary>
        /// Does nothing in this stub; on Android it stops this parent and its ancestors from
        /// intercepting the current touch gesture.
        /// </summary>
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }
        internal override View FindView(int id)
        {
            if (Id == id) return this;
            foreach (var child in children) { var found = child.FindView(id); if (found != null) return found; }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    /// <summary>Inflates the app's layouts: without the compiled layout XML a layout is an empty LinearLayout.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }

        public View Inflate(int resource, ViewGroup root)
        {
            // Unlike Android, which adds the inflated view to a non-null root and then returns the
            // root, this returns the new empty layout in both cases.
            var layout = new Android.Widget.LinearLayout(context) { Id = resource };
            root?.AddView(layout);
            return layout;
        }
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IntPtr windowToken, int flags) => true;
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum ToastLength { Short = 0, Long = 1 }
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class Toast : Java.Lang.Object
    {
        /// <summary>Where a shown toast goes (the device shows it on its screen).</summary>
        public static Action<string> Shown { get; set; } = text => Console.Error.WriteLine("toast: " + text);
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => Shown(text);
    }

    public class TextView : View
    {
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public TextView(Context context) : base(context) { }

        public string Text { get; set; }
        public string Hint { get; set; }
        public float TextSize { get; set; } = 14;
        public Typeface Typeface { get; set; }
        public Color TextColor { get; private set; }
        public GravityFlags Gravity { get; set; }
        public int CompoundDrawablePadding { get; set; }
        public bool AllCaps { get; private set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        Drawable[] compound = new Drawable[4];

        public void SetText(string text, BufferType type) => Text = text;
        /// <summary>
        /// The unit is ignored: SetTextSize(Sp, 14) stores 14, where Android at scaled density 3
        /// stores 42 pixels in TextSize.
        /// </summary>
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) => TextSize = size;
        public void SetTextColor(Color color) => TextColor = color;
        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
        public void SetRawInputType(Android.Text.InputTypes type) => InputType = type;
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) =>
            compound = new[] { start, top, end, bottom };
        public Drawable[] GetCompoundDrawables() => (Drawable[])compound.Clone();

        /// <summary>Measures the text as lines of 40 characters at the text size.</summary>
        public override void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Android measures with the font and the width spec, and this stub ignores both: 85
            // characters give (85 + 39) / 40 = 3 lines, and at size 14 a height of ceil(3 * 14 *
            // 1.2) = 51.
            int lines = Math.Max(1, ((Text ?? "").Length + 39) / 40);
            MeasuredHeight = (int)Math.Ceiling(lines * TextSize * 1.2);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public int SelectionStart { get; private set; }
        public void SetSelection(int index) => SelectionStart = index;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public int ImageResource { get; private set; }
        public void SetImageResource(int resId) => ImageResource = resId;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context) { }
    }
}

namespace Android.Graphics
{
    /// <summary>An ARGB colour (converts to the int Android passes around).</summary>
    public struct Color
    {
        public Color(int argb) { ToArgb = argb; }
        public Color(byte r, byte g, byte b, byte a) { ToArgb = (a << 24) | (r << 16) | (g << 8) | b; }
        public int ToArgb { get; }
        public byte A => (byte)(ToArgb >> 24);
        public byte R => (byte)(ToArgb >> 16);
        public byte G => (byte)(ToArgb >> 8);
        public byte B => (byte)ToArgb;
        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static implicit operator int(Color c) => c.ToArgb;
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2 }

    public class Typeface : Java.Lang.Object
    {
        public string FamilyName { get; private set; }
        public static Typeface Default { get; } = new Typeface { FamilyName = "sans-serif" };
        /// <summary>
        /// The style is ignored, unlike Android, which returns a bold or italic face for it.
        /// </summary>
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface { FamilyName = familyName };
    }

    /// <summary>An image: without an image codec it keeps the encoded bytes it was decoded from.</summary>
    public class Bitmap : Java.Lang.Object
    {
        internal byte[] Encoded = new byte[0];
        public int Width { get; private set; }
        public int Height { get; private set; }
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap { Width = dstWidth, Height = dstHeight, Encoded = src?.Encoded ?? new byte[0] };

        /// <summary>Writes the image (its original bytes: nothing is re-encoded on the stand-in).</summary>
        public bool Compress(CompressFormat format, int quality, System.IO.Stream stream)
        {
            // Format and quality are ignored: the decoded bytes are written unchanged, so a scaled
            // bitmap writes its source's bytes and a Png request writes whatever format was
            // decoded.
            stream.Write(Encoded, 0, Encoded.Length);
            return true;
        }

        public sealed class CompressFormat
        {
            CompressFormat() { }
            public static CompressFormat Jpeg { get; } = new CompressFormat();
            public static CompressFormat Png { get; } = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeStream(System.IO.Stream stream)
        {
            var bytes = new System.IO.MemoryStream();
            stream.CopyTo(bytes);
            // Any bytes give a Bitmap here, with Width and Height 0, where Android returns null
            // for data it cannot decode.
            return new Bitmap { Encoded = bytes.ToArray() };
        }
    }

    public class Canvas : Java.Lang.Object { }

    public class LinearGradient : Java.Lang.Object { }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
        public Style PaintStyle { get; private set; } = Style.Fill;
        public void SetStyle(Style style) => PaintStyle = style;

        public sealed class Style
        {
            Style() { }
            public static Style Fill { get; } = new Style();
            public static Style Stroke { get; } = new Style();
        }
    }
}

namespace Android.Graphics.Drawables
{
    using Android.Views;

    public class Drawable : Java.Lang.Object
    {
        /// <summary>The drawable resource it was loaded from (0: built in code).</summary>
        public int ResourceId { get; set; }
        public int IntrinsicWidth { get; set; } = 48;
        public Rect Bounds { get; private set; }
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
    }

    public struct Rect
    {
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left, Top, Right, Bottom;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
    }

    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public int StrokeColor { get; private set; }
        public void SetColor(int argb) => Color = argb;
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = color; }
    }

    public class ShapeDrawable : Drawable
    {
        public Paint Paint { get; } = new Paint();
        /// <summary>
        /// Ignored in this stub; Android pads the shape by these amounts.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
    }

    public class LayerDrawable : Drawable
    {
        public LayerDrawable(Drawable[] layers) { Layers = layers; }
        public Drawable[] Layers { get; }
        public void SetLayerInset(int index, int l, int t, int r, int b) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public GravityFlags Gravity { get; set; }
    }
}

namespace Android.Text
{
    [Flags] public enum InputTypes { Null = 0, ClassText = 1, TextFlagNoSuggestions = 524288 }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new ScrollingMovementMethod();
    }
}

namespace Android.Webkit
{
    public interface IValueCallback : Android.Runtime.IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public interface IWebResourceRequest : Android.Runtime.IJavaObject
    {
        Android.Net.Uri Url { get; }
    }

    public class WebResourceResponse : Java.Lang.Object { }
    public class WebResourceError : Java.Lang.Object { }
    public class ClientCertRequest : Java.Lang.Object { }
    public class SafeBrowsingResponse : Java.Lang.Object { }
    public enum SafeBrowsingThreat { Unknown = 0, Malware = 1, Phishing = 2 }

    public class WebView : Android.Views.ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public WebViewClient WebViewClient { get; private set; }
        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
    }

    /// <summary>The callbacks of a web view: the defaults let the web view go on.</summary>
    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnLoadResource(WebView view, string url) { }
        public virtual void OnReceivedClientCertRequest(WebView view, ClientCertRequest request) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnUnhandledKeyEvent(WebView view, Android.Views.KeyEvent e) { }
        public virtual void OnUnhandledInputEvent(WebView view, Android.Views.InputEvent e) { }
        public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload) { }
        public virtual void OnPageCommitVisible(WebView view, string url) { }
        public virtual void OnSafeBrowsingHit(WebView view, IWebResourceRequest request, SafeBrowsingThreat threatType, SafeBrowsingResponse callback) { }
    }
}
