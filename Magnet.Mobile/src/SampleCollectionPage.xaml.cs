/*
 * Builds a Xamarin.Forms page that loads its XAML, fills the list control with four fixed
 * anonymous items and sets the grid span to two.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Magnet.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SampleCollectionPage : ContentPage
    {
        public SampleCollectionPage()
        {
            // This must come first because it creates MonkeyList and GridsItems from the XAML, and
            // both are used on the lines below.
            InitializeComponent();

            // These are anonymous objects, so any bindings must reach Name and Location by
            // property name.
            MonkeyList.ItemsSource = new List<object>
            {
                new { Name = "Ohayoo asdasdasdas asdasdasdas asdasdas asdasd", Location = "Heeas" },
                new { Name = "Gashuu asdasdas asdsadas asdasdasd asdasda asdasda", Location = "Tresss" },
                new { Name = "Alkıe", Location = "Trddemn" },
                new { Name = "Kulkhna", Location = "Fertsha" }
            };

            GridsItems.Span = 2;
        }

    }
}
