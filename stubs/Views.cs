// Stand-in of Android.Views and Android.Widget: views built from the app's layout XML, keys and popups.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public string Tag { get; set; }
        /// <summary>
        /// Width and Height always give the fixed screen size here, whatever the view, unlike
        /// Android, where each view's size comes from its own layout.
        /// </summary>
        public int Width => Display.Width;
        public int Height => Display.Height;
        public Color BackgroundColor { get; private set; }

        public event EventHandler Click;
        public event EventHandler<KeyEventArgs> KeyPress;

        /// <summary>This view and all the views inside it.</summary>
        public virtual IEnumerable<View> Views => new[] { this };

        public T FindViewById<T>(int id) where T : View => Views.OfType<T>().FirstOrDefault(v => v.Id == id);

        public View FindViewWithTag(string tag) => Views.FirstOrDefault(v => v.Tag == tag);

        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        /// <summary>
        /// Returns true even when no click handler is attached, unlike Android, which returns false
        /// when there is no listener to call.
        /// </summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>True when the key listener consumed the key; false passes it on to the view itself (typing).</summary>
        public bool DispatchKeyEvent(KeyEvent e)
        {
            var args = new KeyEventArgs(e.KeyCode, e);
            KeyPress?.Invoke(this, args);
            return KeyPress != null && args.Handled;
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(Keycode keyCode, KeyEvent e) { (KeyCode, Event) = (keyCode, e); }

            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
            public bool Handled { get; set; } = true;
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }

        internal List<View> Children { get; } = new List<View>();

        public override IEnumerable<View> Views => base.Views.Concat(Children.SelectMany(c => c.Views));
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { (Action, KeyCode) = (action, code); }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public enum KeyEventActions
    {
        Down = 0
    }

    public enum Keycode
    {
        Back = 4,
        A = 29
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17,
        Top = 48
    }

    public class WindowManager : Java.Lang.Object
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>The screen: 1080 x 1920.</summary>
    public class Display : Java.Lang.Object
    {
        internal const int Width = 1080, Height = 1920;

        public void GetRealSize(Point outSize) => (outSize.X, outSize.Y) = (Width, Height);
    }

    /// <summary>Builds views from Resources/layout/NAME.xml in the output folder, NAME being the app's Resource.Layout field of the id.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        readonly Context context;

        internal LayoutInflater(Context context) { this.context = context; }

        FieldInfo[] Resources(string kind) => context.GetType().Assembly.GetTypes().First(t => t.Name == kind && t.DeclaringType?.Name == "Resource").GetFields();

        /// <summary>
        /// Root and attachToRoot are ignored and the built view is returned unattached, unlike
        /// Android, which adds it to root and returns root when attachToRoot is true.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = Resources("Layout").First(f => (int)f.GetRawConstantValue() == resource).Name;
            return Build(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")));
        }

        View Build(XElement element)
        {
            var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(android + "id");
            if (id != null)
                view.Id = (int)Resources("Id").First(f => f.Name == id.Substring(id.IndexOf('/') + 1)).GetRawConstantValue();
            view.Tag = (string)element.Attribute(android + "tag");
            if (view is Widget.TextView text)
                text.Text = (string)element.Attribute(android + "text");
            if (view is ViewGroup group)
                group.Children.AddRange(element.Elements().Select(Build));
            return view;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }

        /// <summary>
        /// The body is empty here, while Android sets the field's input type.
        /// </summary>
        public void SetRawInputType(Android.Text.InputTypes type) { }
    }

    public class PopupWindow : Java.Lang.Object
    {
        static readonly List<PopupWindow> showing = new List<PopupWindow>();

        /// <summary>
        /// Width, height and focusable are ignored here, and ShowAtLocation ignores parent, gravity
        /// and position, all of which Android uses to size and place the popup.
        /// </summary>
        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; }

        /// <summary>The popups showing, oldest first.</summary>
        public static PopupWindow[] Showing { get { lock (showing) return showing.ToArray(); } }

        public View ContentView { get; set; }

        /// <summary>The texts of the popup's views.</summary>
        public string Text => string.Join(" | ", ContentView.Views.OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)));

        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            Device.Show("popup shown: " + Text);
            lock (showing) showing.Add(this);
        }

        public void Dismiss()
        {
            bool removed;
            lock (showing) removed = showing.Remove(this);
            if (removed)
                Device.Show("popup dismissed: " + Text);
        }
    }
}
