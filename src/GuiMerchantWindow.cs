/*
 * Runs a trade with a merchant ship. Products move one unit per click between four lists: merchant
 * stock, merchant offer, base offer and base stock. Every click rebuilds the whole window from
 * those lists. The trade button is enabled only when the base offer pays for the merchant offer
 * plus commission and the merchant's hold still fits its cargo afterwards. Base resources put on
 * offer are marked for trading with the ship's id, and are unmarked when moved back or when the
 * window closes without a trade. Time is paused from construction until destroy, which acts on the
 * button that closed the window.
 */
using UnityEngine;

namespace Planetbase
{
    public class GuiMerchantWindow : GuiWindow
    {
        // Holds the identity of the button that has been pressed on exit
        private enum Result
        {
            Trade,
            Dismiss,
            Cancel
        }

        /// <summary>
        /// Defaults to Cancel, so closing the window other than through the two buttons undoes
        /// every trading mark.
        /// </summary>
        private Result mResult;

        private GuiSectionItem mMerchantStock;
        private GuiSectionItem mMerchantTrade;
        private GuiSectionItem mBaseTrade;
        private GuiSectionItem mBaseStock;
        private GuiIndicatorItem mCargoIndicator;
        private ProductAmounts mMerchantStockAmounts;
        private ProductAmounts mMerchantTradeAmounts;
        private ProductAmounts mBaseStockAmounts;
        private ProductAmounts mBaseTradeAmounts;
        private MerchantShip mMerchantShip;

        /// <summary>
        /// The game pauses while the window is open. The merchant offers its stock; the base
        /// offers its stored resources that are not marked for trading yet.
        /// </summary>
        public GuiMerchantWindow(MerchantShip merchantShip) : base(new GuiLabelItem(StringList.get("trade"), ResourceList.StaticIcons.Trade))
        {
            mMerchantShip = merchantShip;
            mMerchantShip.setSelected(true);
            mResult = Result.Cancel;
            // The cargo indicator runs from 0 to the ship's cargo capacity; updateUi sets its
            // value.
            mCargoIndicator = new GuiIndicatorItem(new Indicator(StringList.get("cargo"), ResourceList.StaticIcons.Trade, IndicatorType.Cargo, 0.0f, merchantShip.getCargoCapacity()));
            mMerchantStockAmounts = new ProductAmounts();
            // The ship's stock is expanded into one add per unit, so a stock of 3 of a product
            // gives three add calls.
            foreach (ProductAmount productAmount in merchantShip.getStock())
            {
                for (int i = 0; i < productAmount.getAmount(); ++i)
                {
                    mMerchantStockAmounts.add(productAmount.getProduct());
                }
            }
            mMerchantTradeAmounts = new ProductAmounts();
            mBaseStockAmounts = new ProductAmounts();
            // Each stored resource that is not yet traded counts as one unit of a Product built
            // from its type. Resources in any other state, or already marked, are left out.
            foreach (ResourceType resourceType in TypeList<ResourceType, ResourceTypeList>.get())
            {
                Product product = new Product(resourceType);
                foreach (Resource resource in Resource.getResources())
                {
                    if (resource.getResourceType() == resourceType && resource.getState() == Resource.State.Stored && !resource.isTraded())
                    {
                        mBaseStockAmounts.add(product);
                    }
                }
            }
            mBaseTradeAmounts = new ProductAmounts();
            Singleton<TimeManager>.getInstance().pause();
            updateUi();
        }

        /// <summary>
        /// This is the space the merchant's hold needs after the trade: what it keeps plus
        /// everything the base sends. Products the base buys from the merchant no longer count.
        /// </summary>
        private int getCargoUsedSpace()
        {
            return mMerchantStockAmounts.getCargoSpace() + mBaseTradeAmounts.getCargoSpace();
        }

        private void updateUi()
        {
            // The window is rebuilt from scratch on every change, and the four section fields are
            // replaced with new items each time.
            mRootItem.clear();

            Indicator cargoCountIndicator = mCargoIndicator.getIndicator();
            cargoCountIndicator.setValue(getCargoUsedSpace());

            int baseValue = mBaseTradeAmounts.getValue();
            int commission = mMerchantShip.getCommission();
            // Integer arithmetic rounds down. Goods worth 150 with a 20 commission cost
            // 120*150/100 = 180; goods worth 7 with a 10 commission cost 770/100 = 7.
            int finalPrice = (100 + commission) * mMerchantTradeAmounts.getValue() / 100;

            int balance = baseValue - finalPrice;
            // Trading needs value on both sides, a balance of at least zero, and cargo within the
            // indicator's maximum. For example, a base offer worth 200 against a final price of
            // 180 leaves 20, which allows the trade if the cargo fits.
            bool canTrade = balance >= 0 && baseValue > 0 && finalPrice > 0 && cargoCountIndicator.getValue() <= cargoCountIndicator.getMax();

            GuiRowItem headerRowItem = new GuiRowItem(3);
            headerRowItem.addChild(new GuiLabelItem(mMerchantShip.getMerchantName(), mMerchantShip.getMerchantIcon()));
            headerRowItem.addChild(new GuiWindowSpacing());
            headerRowItem.addChild(mCargoIndicator);
            mRootItem.addChild(headerRowItem);

            mRootItem.addChild(new GuiLabelItem(mMerchantShip.getMerchantDescription()));

            mMerchantStock = new GuiSectionItem(StringList.get("merchant_stock"));
            mMerchantTrade = new GuiSectionItem(StringList.get("merchant_trade"));
            mBaseTrade = new GuiSectionItem(StringList.get("base_trade"));
            mBaseStock = new GuiSectionItem(StringList.get("base_stock"));

            mRootItem.addChild(mMerchantStock);
            mRootItem.addChild(mMerchantTrade);
            mRootItem.addChild(mBaseTrade);
            mRootItem.addChild(mBaseStock);
            
            // Fill rows with products.
            fillResources(mMerchantStock, mMerchantStockAmounts, onMerchantStockClicked, 2, -1, true, -1);
            // Only the two offer sections show a value line. The stock sections pass -1, which
            // suppresses it, and only the merchant offer passes the commission.
            fillResources(mMerchantTrade, mMerchantTradeAmounts, onMerchantTradeClicked, 2, finalPrice, canTrade, commission);
            fillResources(mBaseStock, mBaseStockAmounts, onBaseStockClicked, 2, -1, true, -1);
            fillResources(mBaseTrade, mBaseTradeAmounts, onBaseTradeClicked, 2, baseValue, canTrade, -1);

            mRootItem.addChild(new GuiWindowSpacing());

            GuiRowItem actionRowItem = new GuiRowItem(4);
            mRootItem.addChild(actionRowItem);

            GuiLabelItem tradeButton = new GuiLabelItem(StringList.get("trade"), ResourceList.StaticIcons.Trade);
            tradeButton.addCallback(onTrade);

            GuiLabelItem dismissButton = new GuiLabelItem(StringList.get("dismiss"), ResourceList.StaticIcons.Cancel);
            dismissButton.addCallback(onDismiss);
            
            // An empty label takes the first slot of the four-slot row, so the two buttons follow
            // it.
            actionRowItem.addChild(new GuiLabelItem(string.Empty));
            actionRowItem.addChild(tradeButton);
            actionRowItem.addChild(dismissButton);

            tradeButton.setEnabled(canTrade);
        }

        /// <summary>
        /// Lays out one label per product, in rows of at most 7. Each label shows the amount and
        /// calls the callback with the product, and the section is padded with empty rows up to
        /// rows. A positive value adds a value line, with the commission when it is not -1,
        /// coloured red when the trade is not allowed. A section with no products and no positive
        /// value shows a "no resources" label instead.
        /// </summary>
        private void fillResources(GuiSectionItem section, ProductAmounts amounts, GuiDefinitions.Callback callback, int rows, int value = -1, bool canTrade = true, int commission = -1)
        {
            Color balanceColor = canTrade ? Color.white : Color.red;

            GuiRowItem row = new GuiRowItem(7);
            bool hasProducts = false;
            if (amounts != null)
            {
                foreach (ProductAmount productAmount in amounts)
                {
                    Product product = productAmount.getProduct();

                    hasProducts = true;
                    string tooltip = StringList.get("tooltip_product", product.getName(), product.getValue().ToString());
                    GuiLabelItem rewardItem = new GuiLabelItem(productAmount.getAmount().ToString(), product.getIcon(), tooltip);
                    rewardItem.addCallback(callback, product);

                    // A row is closed once it holds 7 labels, before the next label is added, so
                    // 15 products give rows of 7, 7 and 1.
                    if (row.getChildren().Count >= 7)
                    {
                        section.addChild(row);
                        row = new GuiRowItem(7);
                    }

                    rewardItem.setMultiClickId(product.getName());

                    row.addChild(rewardItem);
                }
                section.addChild(row);
            }

            // Fill remaining rows.
            for (int rowIndex = section.getChildren().Count; rowIndex < rows; rowIndex++)
            {
                GuiRowItem emptyRow = new GuiRowItem(7);
                section.addChild(emptyRow);
            }

            if (value > 0)
            {
                string statusString;
                if (commission == -1)
                {
                    statusString = StringList.get("value", value.ToString());
                }
                else
                {
                    statusString = StringList.get("value_commission", value.ToString(), commission.ToString());
                }
                GuiLabelItem valueItem = new GuiLabelItem(statusString);
                valueItem.setColor(balanceColor);
                section.addChild(valueItem);
            }
            else if (!hasProducts)
            {
                GuiLabelItem noResourcesAvailableItem = new GuiLabelItem(StringList.get("no_resources_available"));
                // The stock sections (value -1) drop their last padding row so the message takes
                // its place. The offer sections keep theirs.
                if( value == -1 )
                {
                    section.removeLastChild();

                }
                section.addChild(noResourcesAvailableItem);
            }
        }

        // Transfer product from merchant to base.
        public void onMerchantStockClicked(object parameter)
        {
            Product product = (Product)parameter;
            // Clicks on a product with no units left are ignored. Otherwise one unit moves into
            // the merchant offer.
            if (mMerchantStockAmounts.getProductCount(product) > 0)
            {
                mMerchantStockAmounts.remove(product);
                mMerchantTradeAmounts.add(product);

                updateUi();
            }
        }

        // Transfer product from base to merchant.
        public void onBaseStockClicked(object parameter)
        {
            Product product = (Product)parameter;
            // A unit only moves when a stored resource of that product could be marked for this
            // ship. The window is rebuilt either way.
            if( product.markForTrading(mMerchantShip.getId()))
            {
                mBaseStockAmounts.remove(product);
                mBaseTradeAmounts.add(product);
            }
            updateUi();
        }

        // Transfer product back from merchant.
        public void onMerchantTradeClicked(object parameter)
        {
            Product product = (Product)parameter;
            mMerchantStockAmounts.add(product);
            mMerchantTradeAmounts.remove(product);

            updateUi();
        }

        // Transfer product back from base.
        public void onBaseTradeClicked(object parameter)
        {
            Product product = (Product)parameter;
            mBaseStockAmounts.add(product);
            mBaseTradeAmounts.remove(product);
            // Releases one mark taken in onBaseStockClicked, matching the unit moved back to base
            // stock.
            product.unmarkForTrading(mMerchantShip.getId());

            updateUi();
        }

        // Confirm trade, close window.
        public void onTrade(object parameter)
        {
            mResult = Result.Trade;
            // Calls the base onCancel directly, because the override here would reset mResult to
            // Cancel before destroy reads it.
            base.onCancel();
        }

        // Dismiss merchant, close window.
        public void onDismiss(object parameter)
        {
            mResult = Result.Dismiss;
            base.onCancel();
        }
        
        // Cancel trade - close window.
        public override void onCancel()
        {
            mResult = Result.Cancel;
            base.onCancel();
        }
        
		/// <summary>
		/// Deselects the ship and cancels its trading. It then unmarks one resource per unit still
		/// in the base offer, undoing the marks taken by onBaseStockClicked.
		/// </summary>
		private void cancelTrade()
		{
			mMerchantShip.setSelected(false);
            mMerchantShip.cancelTrading();
            // Reset all trade products
            
            foreach( ProductAmount trade_product in mBaseTradeAmounts )
            {
                for( int i = 0; i < trade_product.getAmount(); ++i )
                {
                    trade_product.getProduct().unmarkForTrading(mMerchantShip.getId());
                }
            }
		}

        public override void destroy()
        {
			// On Trade, both offers go to the ship's onTradeAgreed and the marks are left in
			// place. Dismiss and every other result run cancelTrade first, and Dismiss then sends
			// the ship away.
			switch (mResult)
			{
            case Result.Trade:
                mMerchantShip.onTradeAgreed(mBaseTradeAmounts, mMerchantTradeAmounts);
                break;
            case Result.Dismiss:
                cancelTrade();
                mMerchantShip.dismiss();
                break;
            default:
                cancelTrade();
                break;
            }
            
            // This matches the pause taken in the constructor, whatever the result.
            Singleton<TimeManager>.getInstance().unpause();
        }

        public override Exclusivity getExclusivity()
        {
            return Exclusivity.PartiallyExclusive;
        }

        public override float getWidth()
        {
            // The width follows screen height: three quarters of it, for example 810 pixels on a
            // screen 1080 high.
            return Screen.height * 0.75f;
        }
    }
}
