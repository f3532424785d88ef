using BraneVik;
using Xunit;

namespace SYDATO.Tests.Tools
{
    public class OutputAttrsTests
    {
        [Fact]
        public void HeadingsTakeTheirConfiguredCellOrTheNextFreeColumn()
        {
            var attrs = new OutputAttrs();
            attrs.AddToHead("1", "Code", "", "", "", "");
            attrs.AddToHead("2", "Name", "1,5,2,5", "3", "1", "0");
            attrs.AddToHead("3", "Qty", "1,x,2,3", "", "", "");

            var auto = attrs.GetValue(0);
            Assert.Equal(new[] { 1, 3, 2, 3 }, new[] { auto.RowPosT, auto.ColPosT, auto.RowPos, auto.ColPos });
            var placed = attrs.GetValue(1);
            Assert.Equal(new[] { 1, 5, 2, 5 }, new[] { placed.RowPosT, placed.ColPosT, placed.RowPos, placed.ColPos });
            Assert.Equal(3, placed.StartPos);
            var fallback = attrs.GetValue(2);
            Assert.Equal(6, fallback.ColPos);
            Assert.Equal(7, attrs.GetLastHeadPos());
        }

        [Fact]
        public void ContentColumnsFollowTheirSelectionAcrossRepeats()
        {
            var attrs = new OutputAttrs();
            attrs.AddToContent("1", "Code", "4-7-9", "2", "", "");
            attrs.AddToContent("2", "Name", "", "", "", "");
            attrs.AddToContent("3", "Bad", "1", "x", "", "");

            var code = attrs.GetValue(0);
            Assert.Equal(4, code.ColPos);
            Assert.Equal(new[] { 4, 7, 9 }, code.ColSelection);
            Assert.Equal(5, attrs.GetValue(1).ColPos);
            Assert.Null(attrs.GetValue(2));

            code.StartPos = 10;
            attrs.ResetColPos(1);
            Assert.Equal(7, code.ColPos);
            Assert.Equal(7, code.BackColPos);
            Assert.Equal(2, code.StartPos);
            Assert.Equal(5, attrs.GetValue(1).ColPos);
        }
    }
}
