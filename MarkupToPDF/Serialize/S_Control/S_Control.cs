/*
 * Declares the stored form of each markup kind as plain classes with public get/set properties.
 * S_BaseControl holds the members common to all of them, and each S_* subclass adds the drawing
 * attributes of one kind. The classes carry no data-contract attributes, so
 * DataContractJsonSerializer, called through JsonSerializerHelper, writes every public read/write
 * property, base members included, and reads them back into the same type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Controls.Text;

namespace MarkupToPDF.Serialize.S_Control
{
    /// <summary>
    /// What every stored markup holds. The property names are the names in the stored JSON.
    /// </summary>
    public class S_BaseControl : IDisposable
    {
        /// <summary>
        /// Base members are serialized along with each subclass's own, so a property added here
        /// appears in the JSON of every markup kind.
        /// </summary>
        public string Name { get; set; }
        public string Memo { get; set; }
        public string UserID { get; set; }
        /// <summary>
        /// Opac is a plain double with no range check here; when the member is absent from stored
        /// JSON it reads back as 0.
        /// </summary>
        public double Opac { get; set; }
        /// <summary>
        /// PointSet is written as a JSON array; a null list is written as null and comes back null,
        /// so readers must check it.
        /// </summary>
        public List<Point> PointSet { get; set; }
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }

        public void Dispose()
        {
        }
    }

    public class S_ArcControl : S_BaseControl
    {
        /// <summary>
        /// TransformPoint and SizeSet are opaque strings to the serializer, which copies them as
        /// JSON strings without checking their format.
        /// </summary>
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public bool Clock { get; set; }
        /// <summary>
        /// DashSize is a collection of doubles, so it is written as a JSON array of numbers, or as
        /// null when unset.
        /// </summary>
        public DoubleCollection DashSize { get; set; }
        public bool IsTransOn { get; set; }
        public Point MidPoint { get; set; }
    }

    public class S_ArrowControl_Multi : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public DoubleCollection DashSize { get; set; }
        public Point MidPoint { get; set; }
    }

    public class S_ArrowTextControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public double Angle { get; set; }
        public ArrowTextControl.ArrowTextStyleSet ArrowStyle { get; set; }
        public string ArrowText { get; set; }
        public Thickness BorderSize { get; set; }
        /// <summary>
        /// BoxHeight and BoxWidth are the JSON keys here, while S_TextControl uses BoxH and BoxW,
        /// so text written by one class does not fill the other's box size.
        /// </summary>
        public double BoxHeight { get; set; }
        public double BoxWidth { get; set; }
        public List<string> fontConfig { get; set; }
        public bool isFixed { get; set; }
        public bool isHighLight { get; set; }
        public bool isTrans { get; set; }
        public Point MidPoint { get; set; }
    }

    public class S_CircleControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public double Angle { get; set; }
        public DoubleCollection DashSize { get; set; }
        public string FillColor { get; set; }
        /// <summary>
        /// Circles store their corners under LBP and TRP, unlike the LB and TR keys of rectangles,
        /// so neither form fills the other's corners when read back.
        /// </summary>
        public Point LBP { get; set; }
        public Point TRP { get; set; }
        public PaintSet PaintState { get; set; }
    }

    // The white and coordinate boxes store the same form as the rectangle.
    public class S_ClipWhiteControl : S_RectControl
    {
    }

    /// <summary>
    /// Each of these subclasses adds nothing, so its JSON has exactly the rectangle's keys; the
    /// chosen T only decides which class is created on reading.
    /// </summary>
    public class S_CoordinateControl : S_RectControl
    {
    }

    public class S_InsideWhiteControl : S_RectControl
    {
    }

    public class S_OverlapWhiteControl : S_RectControl
    {
    }

    /// <summary>
    /// S_RectControl is the base of the four box classes above, so a property added here is written
    /// for all of them as well.
    /// </summary>
    public class S_RectControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public double Angle { get; set; }
        public DoubleCollection DashSize { get; set; }
        public string FillColor { get; set; }
        public Point LB { get; set; }
        public Point TR { get; set; }
        public PaintSet PaintState { get; set; }
    }

    public class S_CloudControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public double ArcLength { get; set; }
        public DoubleCollection DashSize { get; set; }
        public bool IsChain { get; set; }
        public bool IsTrans { get; set; }
        public PaintSet PaintState { get; set; }
        public double Toler { get; set; }
    }

    public class S_DateControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public double Angle { get; set; }
        public string FontColor { get; set; }
        public Point LB { get; set; }
        public Point TR { get; set; }
        public string Text { get; set; }
    }

    public class S_ImgControl : S_BaseControl
    {
        public double Angle { get; set; }
        public string ImagePath { get; set; }
        public Point LB { get; set; }
        public Point TR { get; set; }
    }

    public class S_LineControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public DoubleCollection DashSize { get; set; }
        public double DimSize { get; set; }
        public double Interval { get; set; }
        public LineStyleSet LineStyleSet { get; set; }
    }

    public class S_PolyControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public DoubleCollection DashSize { get; set; }
        /// <summary>
        /// IsCompleted and Type fall back to false and the default of ControlType when they are
        /// absent from the JSON.
        /// </summary>
        public bool IsCompleted { get; set; }
        public PaintSet PaintState { get; set; }
        public ControlType Type { get; set; }
    }

    public class S_RectCloudControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public double ArcLength { get; set; }
        public DoubleCollection DashSize { get; set; }
        public Point LB { get; set; }
        public Point TR { get; set; }
        public PaintSet PaintState { get; set; }
    }

    public class S_SignControl : S_BaseControl
    {
        public double Angle { get; set; }
        public Point LB { get; set; }
        public Point TR { get; set; }
        public string UserNumber { get; set; }
    }

    public class S_SymControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public double Angle { get; set; }
        public Point LB { get; set; }
        public Point TR { get; set; }
        public PaintSet PaintState { get; set; }
        public string PathInfo { get; set; }
    }

    public class S_SymControlN : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public double Angle { get; set; }
        /// <summary>
        /// DBData is kept as one string, copied unchanged into and out of the JSON.
        /// </summary>
        public string DBData { get; set; }
        public Point LB { get; set; }
        public Point TR { get; set; }
    }

    public class S_TextControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public double Angle { get; set; }
        public double BoxW { get; set; }
        public double BoxH { get; set; }
        public string FontColor { get; set; }
        public List<string> fontConfig { get; set; }
        public bool isHighLight { get; set; }
        /// <summary>
        /// paintMethod is an int with no range check; any integer written is read back unchanged.
        /// </summary>
        public int paintMethod { get; set; }
        public string Text { get; set; }
    }

    public class S_TriControl : S_BaseControl
    {
        public string TransformPoint { get; set; }
        public string SizeSet { get; set; }
        public string StrokeColor { get; set; }
        public double Angle { get; set; }
        public DoubleCollection DashSize { get; set; }
        public string FillColor { get; set; }
        public Point MidPoint { get; set; }
        /// <summary>
        /// This class names its paint member Paint, not PaintState as the other shapes do, so its
        /// JSON key is Paint; renaming it would leave existing stored values unread and at their
        /// default.
        /// </summary>
        public PaintSet Paint { get; set; }
    }
}
