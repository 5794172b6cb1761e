using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Silverlight;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using TelerikSL2010Q2;
using TelerikSL2010Q2.Demos;
using TelerikSL2010Q2.Demos.Helpers;
using Xunit;

// The client's tests share the plug-in's statics (Application.Current, the dispatcher, standard error).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ClientTests
{
    private readonly StringWriter output = new StringWriter();
    private readonly Plugin plugin;

    public ClientTests()
    {
        plugin = new Plugin(typeof(App).Assembly, output);
    }

    /// <summary>
    /// The demo appears only after both steps in this order, picking index 0 of the demo list and
    /// then clicking Choose; a click alone leaves the border empty, as the second test shows.
    /// </summary>
    private GridSelectors ChooseDemo()
    {
        plugin.Type("select xDemoSelector 0");
        plugin.Type("click xChooseButton");
        return (GridSelectors)((Border)plugin.App.RootVisual.FindName("xDemoBorder")).Child;
    }

    /// <summary>
    /// One row per item, in item order, so a row's index is its item's index in myCollection.
    /// </summary>
    private GridViewRow[] Rows(string gridName) =>
        ((RadGridView)ChooseDemo().FindName(gridName)).VisualChildren.Cast<GridViewRow>().ToArray();

    [Fact]
    public void StartShowsMainPageWithTheDemoListAndButton()
    {
        Assert.IsType<MainPage>(plugin.App.RootVisual);
        string[] lines = output.ToString().Split('\n');
        Assert.Equal("MainPage", lines[0]);
        // Six spaces of indent put the list three levels below the root, at two spaces per level.
        Assert.Contains("      RadComboBox xDemoSelector: [RadGridView - Working with Selectors]", lines);
        Assert.Contains("      RadButton xChooseButton: Choose Demo", lines);
    }

    [Fact]
    public void ChoosingTheDemoShowsGridSelectorsWithTheSameItemsInEachGrid()
    {
        var border = (Border)plugin.App.RootVisual.FindName("xDemoBorder");
        plugin.Type("click xChooseButton");
        Assert.Null(border.Child);

        var demo = ChooseDemo();
        foreach (var name in new[] { "xRadGridNoSelectors", "xRadGridRowSelectors", "xRadGridCellSelectors" })
        {
            Assert.Same(demo.myCollection, ((RadGridView)demo.FindName(name)).ItemsSource);
        }
        // Items 3 and 45 carry bigint values on either side of 500 (36 and 540), and the style
        // tests below rely on that split.
        Assert.Equal(500, demo.myCollection.Count);
        Assert.Equal(36, demo.myCollection[3].bigint);
        Assert.Equal(540, demo.myCollection[45].bigint);
    }

    [Fact]
    public void AnExceptionFromAClickHandlerIsHandledAndReportedToThePageAfterwards()
    {
        var error = new StringWriter();
        var standardError = Console.Error;
        Console.SetError(error);
        try
        {
            ((RadButton)plugin.App.RootVisual.FindName("xChooseButton")).Click += (sender, e) =>
            {
                // Standard error is still empty while the handler throws, so the report is written
                // only after the fault escapes; Type returning without rethrowing shows that the
                // app set Handled.
                Assert.Equal("", error.ToString());
                throw new InvalidOperationException("a \"quoted\" fault");
            };
            plugin.Type("click xChooseButton");
        }
        finally
        {
            Console.SetError(standardError);
        }
        // The message's double quotes come out as single quotes inside the script's string, and
        // the stack trace follows the message.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application a 'quoted' fault   at ", error.ToString());
        Assert.EndsWith("\");" + Environment.NewLine, error.ToString());
    }

    [Fact]
    public void TheRowSelectorGridStylesRowsWhereBigintIsAbove500AndTheFirstGridStylesNothing()
    {
        GridViewRow[] rows = Rows("xRadGridRowSelectors");
        // Row 45 (bigint 540) is above 500 and gets the coral style; row 3 (36) gets the blue one.
        // Here Style prints its setters.
        Assert.Equal("Background=LightCoral", rows[45].Style.ToString());
        Assert.Equal("Background=AliceBlue", rows[3].Style.ToString());
        Assert.All(Rows("xRadGridNoSelectors"), row => Assert.True(row.Style == null && row.Cells.All(cell => cell.Style == null)));
    }

    [Fact]
    public void TheCellSelectorGridStylesEachCellWhereBigintIsAbove500()
    {
        GridViewRow[] rows = Rows("xRadGridCellSelectors");
        Assert.Equal(new object[] { 45, "Person 45" }, rows[45].Cells.Take(2).Select(cell => cell.Value));
        Assert.All(rows[45].Cells, cell => Assert.Equal("Foreground=Red", cell.Style.ToString()));
        Assert.All(rows[3].Cells, cell => Assert.Equal("Background=AliceBlue", cell.Style.ToString()));
        Assert.Contains("            GridViewRow: 45 {Foreground=Red} | Person 45 {Foreground=Red} | ", output.ToString());
    }

    [Fact]
    public void ABigintOf500IsNotAbove500AndAnItemThatIsNoBigClassMatchesNoRule()
    {
        var selector = ((RadGridView)ChooseDemo().FindName("xRadGridRowSelectors")).RowStyleSelector;
        // A bigint of exactly 500 falls on the not-above side, and an object that is no BigClass
        // matches neither rule and gets null.
        Assert.Equal("Background=AliceBlue", selector.SelectStyle(new BigClass { bigint = 500 }, null).ToString());
        Assert.Null(selector.SelectStyle("not a BigClass", null));
    }

    [Fact]
    public void TheTemplateSelectorTakesTheFirstRuleWithTheConvertersValueElseTheBaseSelectorsNull()
    {
        DataTemplate above = new DataTemplate(), alsoAbove = new DataTemplate(), notAbove = new DataTemplate();
        var selector = new ConditionalTemplateSelector { ConditionConverter = new NumericConverter() };
        selector.Rules.Add(new ConditionalDataTemplateRule { Value = true, DataTemplate = above });
        selector.Rules.Add(new ConditionalDataTemplateRule { Value = true, DataTemplate = alsoAbove });
        selector.Rules.Add(new ConditionalDataTemplateRule { Value = false, DataTemplate = notAbove });
        // Two rules give true; the first one added wins, so alsoAbove is never chosen.
        Assert.Same(above, selector.SelectTemplate(new BigClass { bigint = 540 }, null));
        Assert.Same(notAbove, selector.SelectTemplate(new BigClass { bigint = 36 }, null));
        Assert.Null(selector.SelectTemplate("not a BigClass", null));
    }

    [Fact]
    public void WebContextCurrentIsNullUntilOneIsMade()
    {
        // This holds only while nothing in the process has made a WebContext first, including the
        // App started in the constructor, because Current is static.
        Assert.Null(WebContext.Current);
        var context = new WebContext();
        Assert.Same(context, WebContext.Current);
    }
}
