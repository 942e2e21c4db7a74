using System.Drawing;
using System.Windows.Forms;

namespace Interface
{
    /// <summary>A control that the host program places by name.</summary>
    public interface IControl
    {
        string Name { get; set; }
    }

    /// <summary>A control that the host program hands its application object.</summary>
    public interface IAppUse
    {
        IApp App { get; set; }
    }

    /// <summary>A video viewer that the host program places in its layout.</summary>
    public interface IViewer
    {
        void BringToFront();
        Size Size { get; set; }
        Control Parent { get; set; }
        bool Visible { get; set; }
    }

    public class EventArgs<T> : System.EventArgs
    {
        public T Value { get; private set; }

        public EventArgs(T value)
        {
            Value = value;
        }
    }

    public class EventArgs<T1, T2, T3> : System.EventArgs
    {
        public T1 Value1 { get; private set; }
        public T2 Value2 { get; private set; }
        public T3 Value3 { get; private set; }

        public EventArgs(T1 value1, T2 value2, T3 value3)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
        }
    }
}
