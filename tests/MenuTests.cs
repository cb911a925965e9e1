/*
 * Tests MenuManager page switching on a scene built from two MenuControl pages, Main and Options,
 * each with its own open and close positions. MenuWithTwoPages registers that scene and boots, so
 * every test starts with Main reported as the current page. Current reads it from the manager's
 * private field. The tests check where the pages are while they slide and when the manager changes
 * its current page.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    MenuManager manager;
    MenuControl main, options;

    static MenuControl Page(string name, Vector3 at, Vector3 open, Vector3 close)
    {
        // Creates the page object at its start position and gives it a name and the two targets it
        // slides between.
        MenuControl page = Make(name, at).AddComponent<MenuControl>();
        page.uiSetName = name;
        page.openPosition = open;
        page.closePosition = close;
        return page;
    }

    /// <summary>
    /// Reads a private field by its name, so renaming currentShownMenu in MenuManager breaks these
    /// tests.
    /// </summary>
    string Current { get { return Field<string>(manager, "currentShownMenu"); } }

    void MenuWithTwoPages()
    {
        Engine.AddScene("Menu", () =>
        {
            manager = new GameObject("MenuManager").AddComponent<MenuManager>();
            main = Page("Main", Vector3.zero, Vector3.zero, new Vector3(-20f, 0f, 0f));
            options = Page("Options", new Vector3(20f, 0f, 0f), Vector3.zero, new Vector3(20f, 0f, 0f));
        });
        Boot();
    }

    [Fact]
    public void ShowPageSlidesTheCurrentPageOutAndTheNewOneInWhichReportsItself()
    {
        MenuWithTwoPages();
        Assert.Equal("Main", Current);

        manager.ShowPage("Options");
        Engine.Run(0.5f);
        // Halfway through, Main has covered about half of its 20-unit path to -20, and precision 1
        // accepts a rough midpoint.
        Assert.Equal(-10f, main.transform.position.x, 1);
        // The current page changes only once the opening has finished.
        Assert.Equal("Main", Current);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(-20f, 0f, 0f), main.transform.position);
        Assert.Equal(Vector3.zero, options.transform.position);
        Assert.Equal("Options", Current);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void APageWhoseOpeningIsCutShortIsNotReported()
    {
        MenuWithTwoPages();
        options.Open();
        Engine.Run(0.5f);
        options.Close();
        Engine.Run(1.1f);
        // Because Options was closed before it finished opening, Main is still reported, and
        // Options ends at its close position.
        Assert.Equal("Main", Current);
        Assert.Equal(new Vector3(20f, 0f, 0f), options.transform.position);
    }
}
