using System.Collections.Generic;
using System.Windows;
using MarkupToPDF.Controls.Common;
using MarkupToPDF.Serialize.Core;
using MarkupToPDF.Serialize.S_Control;
using Xunit;

namespace Tests
{
    public class MarkupToPDFTests
    {
        [Fact]
        public void StoredMarkupTextDecompressesToTheSameControl()
        {
            var saved = new S_SymControlN
            {
                Name = "SymControlN", DBData = "<Canvas/>", Angle = 30, Opac = 0.5,
                StartPoint = new Point(1, 2), LB = new Point(1, 8), EndPoint = new Point(9, 8),
                PointSet = new List<Point> { new Point(1, 2), new Point(1, 8), new Point(9, 8), new Point(9, 2) },
            };
            string stored = "|DZ|" + JsonSerializerHelper.CompressString(JsonSerializerHelper.JsonSerialize(saved));

            string json = JsonSerializerHelper.UnCompressStamp(stored.Split(new[] { "|DZ|" }, System.StringSplitOptions.None)[1]);
            var loaded = JsonSerializerHelper.JsonDeserialize<S_SymControlN>(json);

            Assert.Equal(JsonSerializerHelper.JsonSerialize(saved), json);
            Assert.Equal("<Canvas/>", loaded.DBData);
            Assert.Equal(30, loaded.Angle);
            Assert.Equal(new Point(1, 8), loaded.LB);
            Assert.Equal(saved.PointSet, loaded.PointSet);
        }

        [Fact]
        public void ReturnAngleSnapsEndToNearest45DegreesOnlyWhenAsked()
        {
            Point end = new Point(10, 1);
            Assert.Equal(5.71, MathSet.returnAngle(new Point(0, 0), ref end, false), 2);
            Assert.Equal(new Point(10, 1), end);

            end = new Point(10, 9);
            Assert.Equal(45, MathSet.returnAngle(new Point(0, 0), ref end, true));
            Assert.Equal(end.X, end.Y, 9);
            Assert.Equal(MathSet.DistanceTo(new Point(0, 0), new Point(10, 9)), MathSet.DistanceTo(new Point(0, 0), end), 9);
        }

        [Fact]
        public void NearPointIsTheClosestStoredPoint()
        {
            var points = new List<Point> { new Point(0, 0), new Point(100, 0), new Point(100, 50) };
            Assert.Equal(new Point(100, 50), MathSet.getNearPoint(points, new Point(90, 40)));
        }

        [Fact]
        public void AreaSignFollowsWindingOrder()
        {
            var corners = new List<Point> { new Point(0, 0), new Point(0, 10), new Point(20, 10), new Point(20, 0) };
            Assert.Equal(-200, MathSet.AreaOf(corners));
            corners.Reverse();
            Assert.Equal(200, MathSet.AreaOf(corners));
        }
    }
}
