/*
 * Tests ConstantData against sheet texts held in memory; the subclass counts requests, which shows
 * that a loaded or failed sheet is not fetched again. Errors go through the static OnErrorEvent,
 * which the constructor points at this test's list and Dispose clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBRERIX.CW.SharedLibrary;
using Xunit;

public class ConstantDataTests : IDisposable
{
    class Sheets : ConstantData
    {
        public Dictionary<string, string> Texts = new Dictionary<string, string>();
        public int Requests;

        protected override string GetTableData(string tableName)
        {
            Requests++;
            return Texts.ContainsKey(tableName) ? Texts[tableName] : base.GetTableData(tableName);
        }
    }

    readonly List<string> _errors = new List<string>();
    readonly Sheets _sheets = new Sheets();

    public ConstantDataTests()
    {
        ConstantData.OnErrorEvent = _errors.Add;
    }

    public void Dispose()
    {
        ConstantData.OnErrorEvent = null;
    }

    [Fact]
    public void ValuesAreFoundByIdAndColumnInIdOrder()
    {
        // Rows come out sorted by the 編號 column, not in file order: 3, 1, 2 becomes 1, 2, 3. The
        // empty BB cell of row 1 reads as null.
        _sheets.Texts["Skill"] = "#編號\tAA\tBB\n3\t05\t06\n1\t01\t\n2\t02\t04";

        var table = _sheets["Skill"];
        Assert.Same(table, _sheets.GetTable("Skill"));
        Assert.Equal(new[] { 1, 2, 3 }, table.Rows.Keys.ToArray());
        Assert.Equal("01", _sheets.GetData("Skill", 1, "AA"));
        Assert.Equal("04", _sheets.GetRow("Skill", 2)["BB"]);
        Assert.Equal("05", table[3].GetData("AA"));
        Assert.Equal("06", table.GetData(3, "BB"));
        Assert.Null(table[1]["BB"]);
        Assert.Equal("none", table[1].GetData("BB", "none"));
        Assert.Null(table[9]);
        // Several lookups but one request: the parsed table is kept.
        Assert.Equal(1, _sheets.Requests);
        Assert.Empty(_errors);
    }

    [Fact]
    public void EmptyCellBeforeTheIdAndLastLineBreakKeepTheRows()
    {
        // The id column need not be first, an empty first cell keeps its row, and the trailing
        // line break adds no row.
        _sheets.Texts["Skill"] = "AA\t編號\tBB\n\t5\t06\n01\t6\t\n";

        Assert.Equal(new[] { 5, 6 }, _sheets["Skill"].Rows.Keys.ToArray());
        Assert.Equal("06", _sheets.GetData("Skill", 5, "BB"));
        Assert.Empty(_errors);
    }

    [Fact]
    public void MissingSheetIsReportedOnceAndStaysNull()
    {
        Assert.Null(_sheets.GetTable("Nothing"));
        Assert.Null(_sheets["Nothing"]);
        // The failed sheet is not asked for again and is reported once.
        Assert.Equal(1, _sheets.Requests);
        Assert.Single(_errors);

        Assert.Null(_sheets.GetRow("Nothing", 1));
        Assert.Equal(string.Empty, _sheets.GetData("Nothing", 1, "AA"));
        // Each later GetRow or GetData on it reports again, and GetData gives an empty string.
        Assert.Equal(3, _errors.Count);
        Assert.Contains("找不到Table(Nothing)", _errors[2]);
    }

    [Fact]
    public void RepeatedIdKeepsTheFirstRowAndIsReported()
    {
        _sheets.Texts["Skill"] = "編號\tAA\n1\tfirst\n1\tsecond";

        // The second row with id 1 is dropped.
        Assert.Equal("first", _sheets.GetData("Skill", 1, "AA"));
        Assert.Single(_errors);
        Assert.Contains("重複 Row ID：1", _errors[0]);
    }

    [Theory]
    [InlineData("編號\tAA\nx\t01", "FormatException")]
    [InlineData("編號\tAA\n1\t01\t02", "超過欄位名稱數量")]
    [InlineData("編號\tAA\tAA\n1\t01\t02", "重複的columnName")]
    [InlineData("ID\tAA\n1\t01", "找不到編號欄位")]
    public void BadSheetLeavesTheTableNullAndIsReported(string text, string error)
    {
        _sheets.Texts["Skill"] = text;

        Assert.Null(_sheets.GetTable("Skill"));
        Assert.Single(_errors);
        Assert.Contains(error, _errors[0]);
    }

    [Fact]
    public void CheckColumnsValueEmptyReportsTheFirstEmptyColumn()
    {
        _sheets.Texts["Skill"] = "編號\tAA\tBB\tCC\n7\t01\t\t";
        var row = _sheets.GetRow("Skill", 7);

        // The first argument names the column whose value labels the error; true means a listed
        // column is empty, and a null first argument reports nothing. Checking stops at the first
        // empty column, so CC is not reported.
        Assert.False(row.CheckColumnsValueEmpty("編號", "編號", "AA"));
        Assert.True(row.CheckColumnsValueEmpty(null, "AA", "BB"));
        Assert.Empty(_errors);
        Assert.True(row.CheckColumnsValueEmpty("編號", "BB", "CC"));
        Assert.Equal(new[] { "資料錯誤，沒有BB欄位值，流水號：7" }, _errors);
    }
}
