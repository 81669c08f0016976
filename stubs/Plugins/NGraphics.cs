// Stand-in for NGraphics and NGraphics.Android (not served on NuGet): the geometry, pen and path types and
// the image canvas that the cart-icon helper uses. Nothing is drawn: text is measured from its length and
// a canvas's image saves as a blank PNG.
using System;
using System.Collections.Generic;
using System.IO;

namespace NGraphics
{
    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }

    public struct Size
    {
        public Size(double size) : this(size, size) { }
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; }
        public double Height { get; }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
        public double Left => X;
        public double Top => Y;
        public static Rect operator -(Rect r, Point p) => new Rect(r.X - p.X, r.Y - p.Y, r.Width, r.Height);
    }

    public struct Color
    {
        public int Value { get; set; }
    }

    public class Pen
    {
        public Color Color { get; set; }
    }

    public class Brush { }

    public class Font
    {
        public Font(string family, double size) { Family = family; Size = size; }
        public string Family { get; }
        public double Size { get; }
    }

    public enum TextAlignment { Left, Center, Right }

    public class TextMetrics
    {
        public double Width { get; set; }
        public Size Size { get; set; }
    }

    public abstract class PathOp { }

    public class MoveTo : PathOp
    {
        /// <summary>
        /// The coordinates are dropped, as in the other path operations here, so a path keeps no
        /// shape.
        /// </summary>
        public MoveTo(double x, double y) { }
    }

    public class LineTo : PathOp
    {
        public LineTo(double x, double y) { }
    }

    public class ArcTo : PathOp
    {
        public ArcTo(Size radius, bool largeArc, bool sweepClockwise, Point point) { }
    }

    public class ClosePath : PathOp { }

    public interface IImage
    {
        void SaveAsPng(Stream stream);
    }

    public interface ICanvas
    {
        TextMetrics MeasureText(string text, Font font);
        void DrawEllipse(Rect frame, Pen pen = null, Brush brush = null);
        void DrawPath(IEnumerable<PathOp> ops, Pen pen = null, Brush brush = null);
        void DrawText(string text, Rect frame, Font font, TextAlignment alignment = TextAlignment.Left, Pen pen = null, Brush brush = null);
    }

    public interface IImageCanvas : ICanvas
    {
        Size Size { get; }
        IImage GetImage();
    }

    public class Graphic
    {
        public Graphic(Size size) { Size = size; }
        public Size Size { get; }
        public Rect ViewBox { get; set; }
        public void Draw(ICanvas canvas) { }
    }

    public class AndroidPlatform
    {
        public IImageCanvas CreateImageCanvas(Size size, double scale = 1.0, bool transparency = true) => new BlankCanvas(new Size(size.Width * scale, size.Height * scale));

        sealed class BlankCanvas : IImageCanvas, IImage
        {
            static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
            public BlankCanvas(Size size) { Size = size; }
            public Size Size { get; }
            /// <summary>
            /// Each character counts as 0.6 of the font size and the height is the font size:
            /// "Cart" at size 10 measures 24 by 10, where the real canvas measures the glyphs.
            /// </summary>
            public TextMetrics MeasureText(string text, Font font) => new TextMetrics { Width = text.Length * font.Size * 0.6, Size = new Size(text.Length * font.Size * 0.6, font.Size) };
            public void DrawEllipse(Rect frame, Pen pen = null, Brush brush = null) { }
            public void DrawPath(IEnumerable<PathOp> ops, Pen pen = null, Brush brush = null) { }
            public void DrawText(string text, Rect frame, Font font, TextAlignment alignment = TextAlignment.Left, Pen pen = null, Brush brush = null) { }
            public IImage GetImage() => this;
            /// <summary>
            /// Writes the same fixed bytes whatever the canvas size or what was drawn, where the
            /// real image encodes its pixels.
            /// </summary>
            public void SaveAsPng(Stream stream) => stream.Write(blankPng, 0, blankPng.Length);
        }
    }
}
