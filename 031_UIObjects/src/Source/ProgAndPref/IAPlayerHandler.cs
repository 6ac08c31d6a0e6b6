/*
 * A RouterFrameWorkHandler subclass with a public parameterless constructor; all behaviour comes
 * from the base.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using EvreDex;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using CommonUIManaged;

namespace CommonUIManaged.UIObjects
{
    public class IAPlayerHandler : EvreDex.RouterFrameWorkHandler
    {
        public IAPlayerHandler()
        {
        }
    }
}
