using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Magnet.Mobile {
    public partial class SingleMenuPage : ContentPage {
        private sealed partial class en {
            // The fields of this XamlC loader, whose generated part is not in the tree; InitializeComponent sets them.
            internal object[] parentValues;
            internal SingleMenuPage root;

            internal object LoadDataTemplate () {
                var itemLayout = new FlexLayout();
                var contentRow = new FlexLayout();
                var textStack = new StackLayout();
                var nameLabel = new Label();
                var descriptionLabel = new Label();
                var ingredientScrollView = new ScrollView();
                var ingredientFlexLayout = new FlexLayout();
                var ingredientTemplate = new DataTemplate();
                var priceLabel = new Label();
                var imageFrame = new Xamarin.Forms.PancakeView.PancakeView();
                var productImage = new CachedImage();
                var divider = new BoxView();

                // The row gets its own name scope so the registered name resolves per row; every
                // row built from this template registers the same name, which would clash in a
                // shared scope.
                var nameScope = new NameScope();
                NameScope.SetNameScope(itemLayout, nameScope);
                ((INameScope)nameScope).RegisterName("IngredientInfoFlexLayout", ingredientFlexLayout);
                // StyleId is filled with the registered name only when nothing set it earlier, so
                // an existing value is kept.
                if (ingredientFlexLayout.StyleId == null) {
                    ingredientFlexLayout.StyleId = "IngredientInfoFlexLayout";
                }

                itemLayout.BackgroundColor = new Color(1d, 1d, 1d, 1d);
                // The whole item is the binding source here, so the converter can size the row
                // from every product field, not from one property.
                itemLayout.SetBinding(VisualElement.HeightRequestProperty,
                    new Binding(".", converter: (IValueConverter)FindStaticResource("ProductListHeightConverter")));
                itemLayout.Direction = FlexDirection.Column;
                itemLayout.Padding = new Thickness(0d);

                contentRow.Margin = new Thickness(15d, 10d, 15d, 0d);
                FlexLayout.SetGrow(contentRow, 1f);
                contentRow.Direction = FlexDirection.Row;

                FlexLayout.SetGrow(textStack, 1f);
                textStack.Orientation = StackOrientation.Vertical;
                textStack.Spacing = 0d;

                nameLabel.Margin = new Thickness(0d, 0d, 0d, 3d);
                nameLabel.FontFamily = (string)FindStaticResource("AvenirHeavy");
                nameLabel.FontSize = 16d;
                nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                nameLabel.MaxLines = 1;
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                nameLabel.TextColor = new Color(0.11372549086809158, 0.11372549086809158, 0.14901961386203766, 1d);
                textStack.Children.Add(nameLabel);

                descriptionLabel.Margin = new Thickness(0d, 0d, 0d, 3d);
                descriptionLabel.FontFamily = (string)FindStaticResource("AvenirRoman");
                descriptionLabel.FontSize = 12d;
                descriptionLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("ShortDescription", converter: (IValueConverter)FindStaticResource("StringNullOrEmptyBoolConverter")));
                descriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;
                descriptionLabel.MaxLines = 2;
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("ShortDescription"));
                descriptionLabel.TextColor = new Color(0.38823530077934265, 0.38823530077934265, 0.38823530077934265, 1d);
                textStack.Children.Add(descriptionLabel);

                ingredientScrollView.Orientation = ScrollOrientation.Horizontal;
                ingredientScrollView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
                ingredientScrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
                // Disabling the scroll view keeps it from taking touches meant for the row; the
                // strip only shows as many ingredients as fit, and the scroll bars are hidden to
                // match.
                ingredientScrollView.IsEnabled = false;
                // The strip is hidden by a null check only; an empty but non-null IngredientInfo
                // still leaves it visible with no items.
                ingredientScrollView.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IngredientInfo", converter: (IValueConverter)FindStaticResource("NullToBoolConverter")));

                ingredientFlexLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("IngredientInfo"));
                // NoWrap keeps ingredients on one line inside the horizontal scroll view instead
                // of growing the row taller.
                ingredientFlexLayout.Wrap = FlexWrap.NoWrap;
                ingredientFlexLayout.JustifyContent = FlexJustify.Start;
                ingredientFlexLayout.Direction = FlexDirection.Row;
                ingredientFlexLayout.Margin = new Thickness(0d, 5d, 0d, 5d);

#if FOREIGN_CODE // eo, the XamlC loader of the ingredient chip template, exists nowhere; CreateIngredientTemplate (.4) builds that chip
                // The nested template's lookup chain is its own elements innermost first, then
                // this template's elements from the row container outward, then this object's
                // parentValues, so FindStaticResource in the nested loader searches nearer
                // resources before outer ones.
                var ingredientParents = new object[parentValues.Length + 6];
                ingredientParents[0] = ingredientTemplate;
                ingredientParents[1] = ingredientFlexLayout;
                ingredientParents[2] = ingredientScrollView;
                ingredientParents[3] = textStack;
                ingredientParents[4] = contentRow;
                ingredientParents[5] = itemLayout;
                Array.Copy(parentValues, 0, ingredientParents, 6, parentValues.Length);
                var ingredientLoader = new eo();
                ingredientLoader.parentValues = ingredientParents;
                ingredientLoader.root = root;
                ((IDataTemplate)ingredientTemplate).LoadTemplate = ingredientLoader.LoadDataTemplate;
#endif
                ingredientTemplate = root.CreateIngredientTemplate();
                BindableLayout.SetItemTemplate(ingredientFlexLayout, ingredientTemplate);

                ingredientScrollView.Content = ingredientFlexLayout;
                textStack.Children.Add(ingredientScrollView);

                priceLabel.FontFamily = (string)FindStaticResource("AvenirMedium");
                priceLabel.FontSize = 14d;
                priceLabel.SetBinding(Label.TextProperty,
                    new Binding("Price", converter: (IValueConverter)FindStaticResource("PriceToStringConverter")));
                priceLabel.StyleClass = new List<string> { "priceColor" };
                textStack.Children.Add(priceLabel);
                contentRow.Children.Add(textStack);

                imageFrame.Margin = new Thickness(10d, 0d, 0d, 0d);
                imageFrame.Padding = new Thickness(0d);
                imageFrame.BackgroundColor = new Color(0.9607843160629272, 0.9607843160629272, 0.9607843160629272, 1d);
                imageFrame.BorderColor = new Color(0.9607843160629272, 0.9607843160629272, 0.9607843160629272, 1d);
                imageFrame.BorderThickness = 5f;
                imageFrame.CornerRadius = new CornerRadius(8d);
                // Shrink 0 keeps the image frame at 88 by 72 while the text stack, which grows,
                // absorbs any shortage of width.
                FlexLayout.SetShrink(imageFrame, 0f);
                imageFrame.HasShadow = false;
                imageFrame.HeightRequest = 72d;
                // A null Image hides the whole frame, so the text stack grows to take the freed
                // width.
                imageFrame.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("Image", converter: (IValueConverter)FindStaticResource("NullToBoolConverter")));
                imageFrame.WidthRequest = 88d;

                productImage.Aspect = Aspect.AspectFill;
                productImage.SetBinding(CachedImage.SourceProperty,
                    new Binding("Image", converter: (IValueConverter)FindStaticResource("ProductListToImageConverter")));
                imageFrame.Content = productImage;
                contentRow.Children.Add(imageFrame);
                itemLayout.Children.Add(contentRow);

                // Shrink 0 stops the 2-unit divider from being squeezed to nothing when the bound
                // row height is tight.
                FlexLayout.SetShrink(divider, 0f);
                divider.Margin = new Thickness(5d, 5d, 5d, 0d);
                divider.HorizontalOptions = LayoutOptions.FillAndExpand;
                divider.BackgroundColor = new Color(0.9098039269447327, 0.9098039269447327, 0.9098039269447327, 1d);
                divider.HeightRequest = 2d;
                itemLayout.Children.Add(divider);

                return itemLayout;
            }

            /// <summary>
            /// Walks parentValues in order and returns the first match, so an element earlier in
            /// the array overrides the same key further out; application resources are only
            /// consulted after every element misses.
            /// </summary>
            private object FindStaticResource (string key) {
                foreach (object parent in parentValues) {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value)) {
                        return value;
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out object applicationValue)) {
                    return applicationValue is OnPlatform<string> platformValue ? (string)platformValue : applicationValue;
                }
                // A missing key fails when the row is built rather than yielding null, because
                // every caller casts the result directly to a converter or string.
                throw new KeyNotFoundException(key);
            }
        }
    }
}
