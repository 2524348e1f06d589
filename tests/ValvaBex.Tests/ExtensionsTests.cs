/*
 * Checks the ValvaBex.GUI extension helpers: character counting, null-or-blank tests,
 * ObservableCollection refresh and unique add. It also checks SetBinding with typed converters in
 * each direction on a CustomFormsWebView.
 */
namespace ValvaBex.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using ValvaBex.GUI;
    using Xamarin.Forms;
    using Xunit;

    public class ExtensionsTests
    {
        [Fact]
        public void StringHelpers()
        {
            // Count counts one character and is case-sensitive: there are three commas in "a,b,,c"
            // and no "A" in "abc".
            Assert.Equal(3, "a,b,,c".Count(','));
            Assert.Equal(0, "abc".Count('A'));
            Assert.True(((string)null).IsNullOrEmpty());
            // A single space is not empty but is white space; the combined check is true for null,
            // for "", and for spaces or tabs.
            Assert.False(" ".IsNullOrEmpty());
            Assert.True(" ".IsNullOrWhiteSpace());
            Assert.True(((string)null).IsNullOrEmptyOrWhiteSpace());
            Assert.True("".IsNullOrEmptyOrWhiteSpace());
            Assert.True(" \t".IsNullOrEmptyOrWhiteSpace());
            Assert.False("x".IsNullOrEmptyOrWhiteSpace());
            Assert.True("Hello".EqualsIgnoreCase("hELLO"));
            Assert.False("Hello".EqualsIgnoreCase("Help"));
            Assert.False("Hello".EqualsIgnoreCase(null));
            // The helper is called on a null receiver and is expected to throw
            // NullReferenceException, while a null argument only gives false.
            Assert.Throws<NullReferenceException>(() => ((string)null).EqualsIgnoreCase("x"));
        }

        [Fact]
        public void CollectionHelpers()
        {
            ObservableCollection<string> items = new ObservableCollection<string> { "old" };
            List<NotifyCollectionChangedAction> actions = new List<NotifyCollectionChangedAction>();
            items.CollectionChanged += (s, e) => actions.Add(e.Action);

            // RefreshWith raises one Reset and then one Add per new item, not a single batch
            // event.
            items.RefreshWith(new[] { "a", "b" });
            Assert.Equal(new[] { "a", "b" }, items);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add }, actions);

            List<string> seen = new List<string>();
            items.ForEach(seen.Add);
            Assert.Equal(new[] { "a", "b" }, seen);

            // AddUnique moves an item already present to the end, so [a, b] becomes [b, a]; "c" is
            // then appended to give [b, a, c].
            items.AddUnique("a");
            items.AddUnique("c");
            Assert.Equal(new[] { "b", "a", "c" }, items);
        }

        [Fact]
        public void SetBindingConvertsBothWays()
        {
            Page source = new Page { Number = 7 };
            CustomFormsWebView view = new CustomFormsWebView { BindingContext = source };

            view.SetBinding<int, string>(CustomFormsWebView.UrlProperty, nameof(Page.Number), n => "https://example.org/" + n);
            // The binding pushes the view's false CanGoBack through the reverse converter, so Back
            // becomes "no" right away; setting CanGoBack to true later writes "yes".
            view.SetBinding<string, bool>(CustomFormsWebView.CanGoBackProperty, nameof(Page.Back), s => s == "yes", b => b ? "yes" : "no");
            Assert.Equal("https://example.org/7", view.Url);
            Assert.Equal("no", source.Back);

            view.CanGoBack = true;
            Assert.Equal("yes", source.Back);

            // This is a two-way binding with no reverse converter, and writing Url leaves Number
            // at 7.
            view.SetBinding<int, string>(CustomFormsWebView.UrlProperty, nameof(Page.Number), n => "https://example.org/" + n, mode: BindingMode.TwoWay);
            view.Url = "typed";
            Assert.Equal(7, source.Number);
        }

        /// <summary>
        /// A plain binding source with no change notification, also used by GuiTests.
        /// </summary>
        public class Page
        {
            public int Number { get; set; }

            public string Back { get; set; }
        }
    }
}
