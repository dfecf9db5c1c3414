/*
 * Drives a purchase-offer screen for four plan tiers and exposes every price and caption as a
 * bound string whose setter raises a property-changed notification. ResetData is the entry point
 * for fresh plan data. It reloads last-scan settings, builds the header text from scan results and
 * the discount category, and looks up each tier's plan by planid. It then formats each tier's top,
 * bottom and struck-out prices and finally selects the premium-plus tier. The four Is*Offer flags
 * act as a radio group: setting one true clears the others and calls SetPlanDetails, which
 * rebuilds the summary strings and the discount caption for that tier. Until ResetData runs, the
 * constructor's fixed placeholder prices are shown and SetPlanDetails returns early because
 * planInfo is still null.
 */
namespace App.Dashboard
{
  using WG.BC;
  using System;
  using AppContext = global::AppContext;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Threading;
  using System.ComponentModel;
  using ElraRo.Base;
  using System.Linq;
  using FENRIREL.PlanService;
  using ElraRo.Settings;

  /// <summary>
  /// Class InAppPurchaseViewModel. This class cannot be inherited.
  /// </summary>
  public sealed class InAppPurchaseViewModel : NotifierViewModel
  {
    /// <summary>
    /// Plan data given to ResetData. It stays null until then, and SetPlanDetails returns without
    /// formatting anything while it is null.
    /// </summary>
    private PlanInfo planInfo;
    /// <summary>
    /// The four tier plans start as empty objects from the constructor. ResetData replaces them
    /// with FirstOrDefault matches by planid, so any of them becomes null when the incoming list
    /// has no plan with that id.
    /// </summary>
    private Plans premiumPlusPlan;
    private Plans premiumPlan;
    private Plans standardPlan;
    private Plans basicPlan;
    /// <summary>
    /// Set by SetTitleDescription to whether Category is known. ResetData reads it to choose
    /// between plain and discounted price layouts for every tier.
    /// </summary>
    private bool isDiscountApplied;
    /// <summary>
    /// The tier last passed to SetPlanDetails, exposed as oAppPurchasePlan and handed to the
    /// purchase launcher by InstantActivate.
    /// </summary>
    private OfferTier appPurchasePlan;
    private string title;
    /// <summary>
    /// Public backing field for DiscountTitle. Writing to it directly changes the value without
    /// raising a change notification, so the view will not refresh.
    /// </summary>
    public string DiscountTitleValue;
    /// <summary>
    /// Public backing field for PercentageDiscount, with the same notification caveat as
    /// DiscountTitleValue.
    /// </summary>
    public string PercentageDiscountValue;
    private string titleDescription1;
    private string titleDescription2;
    /// <summary>
    /// Each tier keeps three strings: the top price formatted from the plan's mprice by
    /// FormatTopPrice, the bottom price holding either the full tprice or the discounted tprice,
    /// and the strike price holding the full tprice when a discount is shown.
    /// </summary>
    private string premiumPlusOfferPrice;
    private string premiumPlusOfferPriceBottom;
    private string premiumPlusOfferPriceBottomStrike;
    private string premiumOfferPrice;
    private string premiumOfferPriceBottom;
    private string premiumOfferPriceBottomStrike;
    private string standardOfferPrice;
    private string standardOfferPriceBottom;
    private string standardOfferPriceBottomStrike;
    private string basicOfferPrice;
    private string basicOfferPriceBottom;
    private string basicOfferPriceBottomStrike;
    /// <summary>
    /// The summary strings for the currently selected tier, rewritten by SetPlanDetails on every
    /// selection.
    /// </summary>
    private string offerPrice;
    private string strikeOfferPrice;
    private string monthlyOfferPrice;
    private string discountedOfferPrice;
    /// <summary>
    /// Radio-group flags; their setters keep at most one of them true.
    /// </summary>
    private bool isPremiumPlusOffer;
    private bool isPremiumOffer;
    private bool isStandardOffer;
    private bool isBasicOffer;
    private string backToScreen;
    /// <summary>
    /// Empty until ResetData formats fpdprice into it. It is passed as the fourth argument whenever
    /// DiscountTitle is built.
    /// </summary>
    private string bundleOfferPriceText = "";

    /// <summary>
    /// Initializes a new instance of the <see cref="InAppPurchaseViewModel"/> class.
    /// </summary>
    public InAppPurchaseViewModel()
    {
      try
      {
        // The constructor fills the bindings with fixed placeholder prices so the screen is not
        // blank before ResetData supplies real plan data.
        this.IsCloseVisible = true;
        this.LoadLastScanSettings();
        this.Title = LocalizedStrings.GetLocalizedString("IDS_PUR_BOY_NOW_DESC");
        // Each "{0}{1}{2}{3}" format joins currency symbol, whole part, decimal separator and
        // fraction part; with symbol "$" and separator "." the pieces "2" and "95" become "$2.95".
        this.OfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_YOU_PAY"), string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "70", AppContext.DecimalSeparator, "80"), 24, string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "2", AppContext.DecimalSeparator, "95"));
        this.PremiumPlusOfferPrice = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "2", AppContext.DecimalSeparator, "95");
        this.PremiumPlusOfferPriceBottom = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "70", AppContext.DecimalSeparator, "80");
        this.PremiumOfferPrice = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "4", AppContext.DecimalSeparator, "95");
        this.PremiumOfferPriceBottom = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "59", AppContext.DecimalSeparator, "40");
        this.StandardOfferPrice = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "6", AppContext.DecimalSeparator, "95");
        this.StandardOfferPriceBottom = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "41", AppContext.DecimalSeparator, "70");
        this.BasicOfferPrice = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "9", AppContext.DecimalSeparator, "95");
        // The basic tier uses the same amount for both its top and bottom placeholder.
        this.BasicOfferPriceBottom = string.Format("{0}{1}{2}{3}", AppContext.CurrencySymbol, "9", AppContext.DecimalSeparator, "95");
        this.premiumPlusPlan = new Plans();
        this.premiumPlan = new Plans();
        this.standardPlan = new Plans();
        this.basicPlan = new Plans();
        // Runs the IsPremiumOffer setter, which clears the other flags and calls
        // SetPlanDetails(Premium). That call only records the tier and returns, because planInfo
        // is still null at this point.
        this.IsPremiumOffer = true;
      }
      catch (Exception ex)
      {
        // On failure the instance keeps whatever properties were already set before the exception;
        // the error is only logged.
        AppContext.Log.LogError("InAppPurchaseViewModel|FinishPlanViewModel|", ex);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is discount applied.
    /// </summary>
    /// <value><c>true</c> if this instance is discount applied; otherwise, <c>false</c>.</value>
    public bool IsDiscountApplied
    {
      get
      {
        return this.isDiscountApplied;
      }

      set
      {
        this.isDiscountApplied = value;
        // Raises the notification on every assignment, even when the value is unchanged. All
        // setters in this class follow this pattern.
        this.RaisePropertyChanged("IsDiscountApplied");
      }
    }

    /// <summary>
    /// Gets or sets the o application purchase plan.
    /// </summary>
    /// <value>The o application purchase plan.</value>
    public OfferTier oAppPurchasePlan
    {
      get
      {
        return this.appPurchasePlan;
      }

      set
      {
        this.appPurchasePlan = value;
        // The notification name matches the property name exactly, so bindings on oAppPurchasePlan
        // refresh.
        this.RaisePropertyChanged("oAppPurchasePlan");
      }
    }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    /// <value>The title.</value>
    public string Title
    {
      get
      {
        return this.title;
      }

      set
      {
        this.title = value;
        this.RaisePropertyChanged("Title");
      }
    }

    /// <summary>
    /// Gets or sets the discount title.
    /// </summary>
    /// <value>The discount title.</value>
    public string DiscountTitle
    {
      get
      {
        return this.DiscountTitleValue;
      }

      set
      {
        this.DiscountTitleValue = value;
        this.RaisePropertyChanged("DiscountTitle");
      }
    }

    public string PercentageDiscount
    {
      get
      {
        return this.PercentageDiscountValue;
      }

      set
      {
        this.PercentageDiscountValue = value;
        this.RaisePropertyChanged("PercentageDiscount");
      }
    }

    /// <summary>
    /// Gets or sets the title description1.
    /// </summary>
    /// <value>The title description1.</value>
    public string TitleDescription1
    {
      get
      {
        return this.titleDescription1;
      }

      set
      {
        this.titleDescription1 = value;
        this.RaisePropertyChanged("TitleDescription1");
      }
    }

    /// <summary>
    /// Gets or sets the title description2.
    /// </summary>
    /// <value>The title description2.</value>
    public string TitleDescription2
    {
      get
      {
        return this.titleDescription2;
      }

      set
      {
        this.titleDescription2 = value;
        this.RaisePropertyChanged("TitleDescription2");
      }
    }

    /// <summary>
    /// Gets or sets the premium plus offer price.
    /// </summary>
    /// <value>The premium plus offer price.</value>
    public string PremiumPlusOfferPrice
    {
      get
      {
        return this.premiumPlusOfferPrice;
      }

      set
      {
        this.premiumPlusOfferPrice = value;
        this.RaisePropertyChanged("PremiumPlusOfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets the premium plus offer price bottom.
    /// </summary>
    /// <value>The premium plus offer price bottom.</value>
    public string PremiumPlusOfferPriceBottom
    {
      get
      {
        return this.premiumPlusOfferPriceBottom;
      }

      set
      {
        this.premiumPlusOfferPriceBottom = value;
        this.RaisePropertyChanged("PremiumPlusOfferPriceBottom");
      }
    }

    /// <summary>
    /// Gets or sets the premium plus offer price bottom strike.
    /// </summary>
    /// <value>The premium plus offer price bottom strike.</value>
    public string PremiumPlusOfferPriceBottomStrike
    {
      get
      {
        return this.premiumPlusOfferPriceBottomStrike;
      }

      set
      {
        this.premiumPlusOfferPriceBottomStrike = value;
        this.RaisePropertyChanged("PremiumPlusOfferPriceBottomStrike");
      }
    }

    /// <summary>
    /// Gets or sets the premium offer price.
    /// </summary>
    /// <value> premium offer price.</value>
    public string PremiumOfferPrice
    {
      get
      {
        return this.premiumOfferPrice;
      }

      set
      {
        this.premiumOfferPrice = value;
        this.RaisePropertyChanged("PremiumOfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets the premium offer price bottom.
    /// </summary>
    /// <value>The premium  offer price bottom.</value>
    public string PremiumOfferPriceBottom
    {
      get
      {
        return this.premiumOfferPriceBottom;
      }

      set
      {
        this.premiumOfferPriceBottom = value;
        this.RaisePropertyChanged("PremiumOfferPriceBottom");
      }
    }

    /// <summary>
    /// Gets or sets the premium offer price bottom strike.
    /// </summary>
    /// <value>The premium  offer price bottom strike.</value>
    public string PremiumOfferPriceBottomStrike
    {
      get
      {
        return this.premiumOfferPriceBottomStrike;
      }

      set
      {
        this.premiumOfferPriceBottomStrike = value;
        this.RaisePropertyChanged("PremiumOfferPriceBottomStrike");
      }
    }

    /// <summary>
    /// Gets or sets the standard offer price.
    /// </summary>
    /// <value> standard offer price.</value>
    public string StandardOfferPrice
    {
      get
      {
        return this.standardOfferPrice;
      }

      set
      {
        this.standardOfferPrice = value;
        this.RaisePropertyChanged("StandardOfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets the standard offer price bottom.
    /// </summary>
    /// <value>The standard  offer price bottom.</value>
    public string StandardOfferPriceBottom
    {
      get
      {
        return this.standardOfferPriceBottom;
      }

      set
      {
        this.standardOfferPriceBottom = value;
        this.RaisePropertyChanged("StandardOfferPriceBottom");
      }
    }

    /// <summary>
    /// Gets or sets the standard offer price bottom strike.
    /// </summary>
    /// <value>The standard  offer price bottom strike.</value>
    public string StandardOfferPriceBottomStrike
    {
      get
      {
        return this.standardOfferPriceBottomStrike;
      }

      set
      {
        this.standardOfferPriceBottomStrike = value;
        this.RaisePropertyChanged("StandardOfferPriceBottomStrike");
      }
    }

    /// <summary>
    /// Gets or sets the basic offer price.
    /// </summary>
    /// <value> basic offer price.</value>
    public string BasicOfferPrice
    {
      get
      {
        return this.basicOfferPrice;
      }

      set
      {
        this.basicOfferPrice = value;
        this.RaisePropertyChanged("BasicOfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets the basic offer price bottom.
    /// </summary>
    /// <value>The basic  offer price bottom.</value>
    public string BasicOfferPriceBottom
    {
      get
      {
        return this.basicOfferPriceBottom;
      }

      set
      {
        this.basicOfferPriceBottom = value;
        this.RaisePropertyChanged("BasicOfferPriceBottom");
      }
    }

    /// <summary>
    /// Gets or sets the basic offer price bottom strike.
    /// </summary>
    /// <value>The basic  offer price bottom strike.</value>
    public string BasicOfferPriceBottomStrike
    {
      get
      {
        return this.basicOfferPriceBottomStrike;
      }

      set
      {
        this.basicOfferPriceBottomStrike = value;
        this.RaisePropertyChanged("BasicOfferPriceBottomStrike");
      }
    }

    /// <summary>
    /// Gets or sets the offer price.
    /// </summary>
    /// <value>The offer price.</value>
    public string OfferPrice
    {
      get
      {
        return this.offerPrice;
      }

      set
      {
        this.offerPrice = value;
        this.RaisePropertyChanged("OfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets the strike offer price.
    /// </summary>
    /// <value>The strike offer price.</value>
    public string StrikeOfferPrice
    {
      get
      {
        return this.strikeOfferPrice;
      }

      set
      {
        this.strikeOfferPrice = value;
        this.RaisePropertyChanged("StrikeOfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets the monthly offer price.
    /// </summary>
    /// <value>The monthly offer price.</value>
    public string MonthlyOfferPrice
    {
      get
      {
        return this.monthlyOfferPrice;
      }

      set
      {
        this.monthlyOfferPrice = value;
        this.RaisePropertyChanged("MonthlyOfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets the discounted offer price.
    /// </summary>
    /// <value>The discounted offer price.</value>
    public string DiscountedOfferPrice
    {
      get
      {
        return this.discountedOfferPrice;
      }

      set
      {
        this.discountedOfferPrice = value;
        this.RaisePropertyChanged("DiscountedOfferPrice");
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is premium plus offer.
    /// </summary>
    /// <value><c>true</c> if this instance is premium plus offer; otherwise, <c>false</c>.</value>
    public bool IsPremiumPlusOffer
    {
      get
      {
        return this.isPremiumPlusOffer;
      }

      set
      {
        this.isPremiumPlusOffer = value;
        this.RaisePropertyChanged("IsPremiumPlusOffer");
        // Only a true value cascades. Setting the other three flags false runs their setters,
        // which only notify and do not recurse. Then the prices for this tier are rebuilt.
        // Assigning true again when it is already true still reruns SetPlanDetails. Assigning
        // false selects nothing else, so all four flags can end up false.
        if (value)
        {
          this.IsPremiumOffer = false;
          this.IsStandardOffer = false;
          this.IsBasicOffer = false;
          this.SetPlanDetails(OfferTier.PremiumPlus);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is premium offer.
    /// </summary>
    /// <value><c>true</c> if this instance is premium offer; otherwise, <c>false</c>.</value>
    public bool IsPremiumOffer
    {
      get
      {
        return this.isPremiumOffer;
      }

      set
      {
        this.isPremiumOffer = value;
        this.RaisePropertyChanged("IsPremiumOffer");
        // Same radio-group cascade as IsPremiumPlusOffer, for the premium tier.
        if (value)
        {
          this.IsStandardOffer = false;
          this.IsBasicOffer = false;
          this.IsPremiumPlusOffer = false;
          this.SetPlanDetails(OfferTier.Premium);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is standard offer.
    /// </summary>
    /// <value><c>true</c> if this instance is standard offer; otherwise, <c>false</c>.</value>
    public bool IsStandardOffer
    {
      get
      {
        return this.isStandardOffer;
      }

      set
      {
        this.isStandardOffer = value;
        this.RaisePropertyChanged("IsStandardOffer");
        // Same radio-group cascade, for the standard tier.
        if (value)
        {
          this.IsPremiumOffer = false;
          this.IsBasicOffer = false;
          this.IsPremiumPlusOffer = false;
          this.SetPlanDetails(OfferTier.Standard);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is basic offer.
    /// </summary>
    /// <value><c>true</c> if this instance is basic offer; otherwise, <c>false</c>.</value>
    public bool IsBasicOffer
    {
      get
      {
        return this.isBasicOffer;
      }

      set
      {
        this.isBasicOffer = value;
        this.RaisePropertyChanged("IsBasicOffer");
        // Same radio-group cascade, for the basic tier. SetPlanDetails uses singular resource
        // strings for this tier.
        if (value)
        {
          this.IsPremiumOffer = false;
          this.IsStandardOffer = false;
          this.IsPremiumPlusOffer = false;
          this.SetPlanDetails(OfferTier.Basic);
        }
      }
    }

    /// <summary>
    /// Gets or sets the back to screen.
    /// </summary>
    /// <value>The back to screen.</value>
    public string BackToScreen
    {
      get
      {
        return this.backToScreen;
      }

      set
      {
        this.backToScreen = value;
        this.RaisePropertyChanged("BackToScreen");
      }
    }

    /// <summary>
    /// Gets the premium plus grid command.
    /// </summary>
    /// <value>The premium plus grid command.</value>
    public ICommand PremiumPlusGridCommand
    {
      get
      {
        // Each read builds a new command object that wraps the matching private handler; the
        // command parameter is ignored by every handler.
        return new RelayCommand(new Action<object>(this.PremiumPlusGridClick));
      }
    }

    /// <summary>
    /// Gets the premium grid command.
    /// </summary>
    /// <value>The premium grid command.</value>
    public ICommand PremiumGridCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.PremiumGridClick));
      }
    }

    /// <summary>
    /// Gets the standard grid command.
    /// </summary>
    /// <value>The standard grid command.</value>
    public ICommand StandardGridCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.StandardGridClick));
      }
    }

    /// <summary>
    /// Gets the basic grid command.
    /// </summary>
    /// <value>The basic grid command.</value>
    public ICommand BasicGridCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.BasicGridClick));
      }
    }

    /// <summary>
    /// Gets the instant activation command.
    /// </summary>
    /// <value>The instant activation command.</value>
    public ICommand InstantActivationCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.InstantActivate));
      }
    }

    /// <summary>
    /// Gets the back to result command.
    /// </summary>
    /// <value>The back to result command.</value>
    public ICommand BackToResultCommand
    {
      get
      {
        return new RelayCommand(new Action<object>(this.BackToResult));
      }
    }

    /// <summary>
    /// Premiums the plus grid click.
    /// </summary>
    private void PremiumPlusGridClick(object p)
    {
      try
      {
        // Selection goes through the flag setter, so the view's click and a direct binding to
        // IsPremiumPlusOffer behave the same way.
        this.IsPremiumPlusOffer = true;
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|PremiumPlusGridClick|", ex);
      }
    }

    /// <summary>
    /// Premiums the grid click.
    /// </summary>
    private void PremiumGridClick(object p)
    {
      try
      {
        this.IsPremiumOffer = true;
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|PremiumGridClick|", ex);
      }
    }

    /// <summary>
    /// Standards the grid click.
    /// </summary>
    private void StandardGridClick(object p)
    {
      try
      {
        this.IsStandardOffer = true;
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|StandardGridClick|", ex);
      }
    }

    /// <summary>
    /// Basics the grid click.
    /// </summary>
    private void BasicGridClick(object p)
    {
      try
      {
        this.IsBasicOffer = true;
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|BasicGridClick|", ex);
      }
    }

    /// <summary>
    /// Instants the activate.
    /// </summary>
    private void InstantActivate(object p)
    {
      try
      {
        // Keeps any nag source already recorded by an earlier screen and only fills it in when
        // none is set.
        if (AppContext.CurrentNagSource == cEnumsAll.NagSource.Unknown)
        {
          AppContext.CurrentNagSource = cEnumsAll.NagSource.From_PlanWindow;
        }

        // Opens the finish-plan flow with the tier that SetPlanDetails last recorded, which is
        // Premium right after construction and PremiumPlus after ResetData.
        PurchaseLauncher.ShowFinishPlan(string.Empty, MainApplication.activationSource, ActionSource.Unknown, this.oAppPurchasePlan);
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|InstantActivate|", ex);
      }
    }

    /// <summary>
    /// Backs to result.
    /// </summary>
    private void BackToResult(object p)
    {
      cLastScanSettings lastScanSettings = null;
      try
      {
        lastScanSettings = AppContext.LastScanStore.GetLastScanSettings();
        // Chooses the page to return to from the last scan. With no errors, or when every error is
        // a web-security one, it goes to Overview; otherwise it goes to ScanResult. For example, 5
        // errors with 5 web-security items gives Overview, and 5 errors with 3 gives ScanResult.
        if (lastScanSettings.TotalErrorCount > 0)
        {
          if (lastScanSettings.TotalErrorCount == lastScanSettings.WebSecCount)
          {
            base.OnStateChanged(cEnumsAll.WindowPage.Overview, null);
          }
          else
          {
            base.OnStateChanged(cEnumsAll.WindowPage.ScanResult, null);
          }
        }
        else
        {
          base.OnStateChanged(cEnumsAll.WindowPage.Overview, null);
        }
      }
      catch (Exception ex)
      {
        // A null settings object would throw at the count check and be logged here, so no page
        // change happens.
        AppContext.Log.LogError("InAppPurchaseViewModel|BackToResult|", ex);
      }
      finally
      {
        lastScanSettings = null;
      }
    }

    /// <summary>
    /// Resets the data.
    /// </summary>
    internal void ResetData(PlanInfo _planinfo)
    {
      try
      {
        // Order matters. SetTitleDescription reads the freshly loaded scan settings and sets
        // IsDiscountApplied, and the per-tier blocks below branch on that flag.
        this.LoadLastScanSettings();
        this.SetTitleDescription();
        if ((_planinfo == null) || (_planinfo.plan == null))
        {
          // Back navigation is posted through the application dispatcher so it runs on the UI
          // thread; execution of this method continues afterwards.
          DispatcherHelper.Invoke(Application.Current.Dispatcher, () => VaultMainWindow.BackPress());
        }

        this.planInfo = _planinfo;

        // planid mapping used throughout: 4 is premium plus, 1 premium, 2 standard and 3 basic. A
        // missing id yields null, and that tier's block below is skipped, keeping its earlier
        // strings.
        this.premiumPlusPlan = this.planInfo.plan.ToList().FirstOrDefault(l => l.planid == 4);
        this.premiumPlan = this.planInfo.plan.ToList().FirstOrDefault(l => l.planid == 1);
        this.standardPlan = this.planInfo.plan.ToList().FirstOrDefault(l => l.planid == 2);
        this.basicPlan = this.planInfo.plan.ToList().FirstOrDefault(l => l.planid == 3);
        if (this.planInfo != null)
        {
          if (this.planInfo.issplit)
          {
            try
            {
              // This unsplit title stays in place only if SplitPrice throws. In that case
              // bundleOfferPriceText also keeps its previous value, because the catch skips the
              // remaining lines.
              this.Title = string.Format(LocalizedStrings.GetLocalizedString("IDS_MCAFEE_OFFER_WHITE"), string.Format("{0}{1}", this.planInfo.Symbol, this.planInfo.fpdprice));
              int _intpart = 0;
              int _decpart = 0;
              AppContext.SplitPrice(this.planInfo.fpdprice, ref _intpart, ref _decpart);
              // The split form rebuilds the title from the whole and fraction parts joined by the
              // plan's own separator, replacing the first title.
              this.Title = string.Format(LocalizedStrings.GetLocalizedString("IDS_MCAFEE_OFFER_WHITE"), string.Format("{0}{1}{2}{3}", this.planInfo.Symbol, _intpart, this.planInfo.PriceSeprator, _decpart));
              this.bundleOfferPriceText = string.Format("{0}{1}{2}{3}", this.planInfo.Symbol, _intpart, this.planInfo.PriceSeprator, _decpart);
            }
            catch (Exception ex)
            {
              AppContext.Log.LogError("InAppPurchaseViewModel|ResetPlanInfo| in split mcafee price|", ex);
            }
          }
          else
          {
            // Without splitting, the bundle price is shown as a whole number produced by
            // Convert.ToInt32, with no separator or fraction.
            this.Title = string.Format(LocalizedStrings.GetLocalizedString("IDS_MCAFEE_OFFER_WHITE"), string.Format("{0}{1}", this.planInfo.Symbol, Convert.ToInt32(this.planInfo.fpdprice)));
            this.bundleOfferPriceText = string.Format("{0}{1}", this.planInfo.Symbol, Convert.ToInt32(this.planInfo.fpdprice));
          }
        }

        if (this.premiumPlusPlan != null)
        {
          // The top price comes from mprice, while both bottom forms come from tprice.
          this.PremiumPlusOfferPrice = this.FormatTopPrice(this.planInfo, this.premiumPlusPlan);
          if (this.IsDiscountApplied)
          {
            // With a discount, the full total is struck out and the discounted total is shown
            // beneath it. The shared Strike and Discounted strings are overwritten by each tier in
            // turn, so after all four blocks they hold the values of the last tier found, basic if
            // present.
            this.PremiumPlusOfferPriceBottomStrike = this.FormatOtherPrice(this.planInfo, this.premiumPlusPlan);
            this.PremiumPlusOfferPriceBottom = this.FormatBottomDiscountedPrice(this.planInfo, this.premiumPlusPlan);
            this.StrikeOfferPrice = this.PremiumPlusOfferPriceBottomStrike;
            this.DiscountedOfferPrice = this.PremiumPlusOfferPriceBottom;
          }
          else
          {
            // The struck-out string is cleared so no crossed-out price appears for this tier when
            // there is no discount.
            this.PremiumPlusOfferPriceBottomStrike = string.Empty;
            this.PremiumPlusOfferPriceBottom = this.FormatOtherPrice(this.planInfo, this.premiumPlusPlan);
          }
        }

        if (this.premiumPlan != null)
        {
          this.PremiumOfferPrice = this.FormatTopPrice(this.planInfo, this.premiumPlan);
          if (this.IsDiscountApplied)
          {
            this.PremiumOfferPriceBottomStrike = this.FormatOtherPrice(this.planInfo, this.premiumPlan);
            this.PremiumOfferPriceBottom = this.FormatBottomDiscountedPrice(this.planInfo, this.premiumPlan);
            this.StrikeOfferPrice = this.PremiumOfferPriceBottomStrike;
            this.DiscountedOfferPrice = this.PremiumOfferPriceBottom;
          }
          else
          {
            // The undiscounted layout shows the full tprice total as the bottom price.
            this.PremiumOfferPriceBottom = this.FormatOtherPrice(this.planInfo, this.premiumPlan);
          }
        }

        if (this.standardPlan != null)
        {
          this.StandardOfferPrice = this.FormatTopPrice(this.planInfo, this.standardPlan);
          if (this.IsDiscountApplied)
          {
            this.StandardOfferPriceBottomStrike = this.FormatOtherPrice(this.planInfo, this.standardPlan);
            this.StandardOfferPriceBottom = this.FormatBottomDiscountedPrice(this.planInfo, this.standardPlan);
            this.StrikeOfferPrice = this.StandardOfferPriceBottomStrike;
            this.DiscountedOfferPrice = this.StandardOfferPriceBottom;
          }
          else
          {
            this.StandardOfferPriceBottom = this.FormatOtherPrice(this.planInfo, this.standardPlan);
          }
        }

        if (this.basicPlan != null)
        {
          this.BasicOfferPrice = this.FormatTopPrice(this.planInfo, this.basicPlan);
          if (this.IsDiscountApplied)
          {
            this.BasicOfferPriceBottomStrike = this.FormatOtherPrice(this.planInfo, this.basicPlan);
            this.BasicOfferPriceBottom = this.FormatBottomDiscountedPrice(this.planInfo, this.basicPlan);
            this.StrikeOfferPrice = this.BasicOfferPriceBottomStrike;
            this.DiscountedOfferPrice = this.BasicOfferPriceBottom;
          }
          else
          {
            this.BasicOfferPriceBottom = this.FormatOtherPrice(this.planInfo, this.basicPlan);
          }
        }

        // The integer value of Category fills the percentage text; it is the same integer
        // FormatBottomDiscountedPrice passes to GetDiscountedPrice.
        this.PercentageDiscount = string.Format(LocalizedStrings.GetLocalizedString("IDS_DIS_PERC"), Convert.ToInt32(this.Category));
        // This caption uses the last tier's strike and discounted prices, but the selection on the
        // next line immediately rebuilds it for premium plus.
        this.DiscountTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_DIS_TITLE_WHITE"), Convert.ToInt32(this.Category), this.StrikeOfferPrice, this.DiscountedOfferPrice, this.bundleOfferPriceText);
        // Makes premium plus the shown tier after every reset, rerunning SetPlanDetails now that
        // planInfo is set.
        this.IsPremiumPlusOffer = true;
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|ResetData|", ex);
      }
    }

    /// <summary>
    /// Sets the title description.
    /// </summary>
    private void SetTitleDescription()
    {
      try
      {
        // Whichever source is known wins, and the instance's own Category takes priority. For
        // example, Unknown here with a known activationSource adopts that source, while a known
        // Category overwrites the shared activationSource.
        if (this.Category == DiscountKind.Unknown)
        {
          this.Category = MainApplication.activationSource;
        }
        else
        {
          MainApplication.activationSource = this.Category;
        }

        // A discount is shown only when a category is known after the merge above. If both values
        // are Unknown, every tier uses the undiscounted layout.
        this.IsDiscountApplied = this.Category != DiscountKind.Unknown;
        // Both lines are cleared first, so an exception later in the branch leaves empty text
        // rather than text from a previous reset.
        this.TitleDescription1 = string.Empty;
        this.TitleDescription2 = string.Empty;
        // Decision order: the trail-clean setting is checked first, then whether there are errors,
        // then whether cleanable items exist or all errors are web-security ones. Every path ends
        // by setting both description lines.
        if (AppContext.LastScanStore.GetSettings().IsTrailClean)
        {
          if (this.LastScanSettings.CleanTotalCount > 0)
          {
            // The displayed count is read fresh from the store, while the test above uses the
            // cached LastScanSettings.
            this.TitleDescription1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_OVERVIEWSUBHEAD_CLEAN"), AppContext.LastScanStore.GetLastScanSettings().CleanTotalCount);
            // The second line is left empty when the clean scan has not started.
            this.TitleDescription2 = this.LastScanSettings.CleanStatus == ScanSTATUS.NOTSTARTED
                                       ? string.Empty
                                       : LocalizedStrings.GetLocalizedString("IDS_OFFER_SCAN_DESC");
          }
          else
          {
            this.TitleDescription1 = LocalizedStrings.GetLocalizedString("IDS_OFFER_SCAN_DESC_PLAN");
            this.TitleDescription2 = string.Empty;
          }
        }
        else if (this.LastScanSettings.TotalErrorCount > 0)
        {
          if (this.LastScanSettings.CleanTotalCount > 0)
          {
            // Picks the singular or plural resource by count. CleanTotalCount 1 uses the _ONE
            // string, and 3 uses the plural string with 3 inserted.
            this.TitleDescription1 = string.Format(
              this.LastScanSettings.CleanTotalCount > 1
                ? LocalizedStrings.GetLocalizedString("IDS_PLAN_TITLE_DEC")
                : LocalizedStrings.GetLocalizedString("IDS_PLAN_TITLE_DEC_ONE"),
              this.LastScanSettings.CleanTotalCount);
            // The second line follows the same singular/plural rule, applied to TotalErrorCount,
            // and stays empty while the clean scan has not started.
            this.TitleDescription2 = this.LastScanSettings.CleanStatus == ScanSTATUS.NOTSTARTED
                                       ? string.Empty
                                       : string.Format(
                                         this.LastScanSettings.TotalErrorCount > 1
                                           ? LocalizedStrings.GetLocalizedString("IDS_PLAN_TITLE_DEC2")
                                           : LocalizedStrings.GetLocalizedString("IDS_PLAN_TITLE_DEC2_ONE"),
                                         this.LastScanSettings.TotalErrorCount);
          }
          else if (this.LastScanSettings.TotalErrorCount == this.LastScanSettings.WebSecCount)
          {
            this.TitleDescription1 = LocalizedStrings.GetLocalizedString("IDS_OFFER_SCAN_DESC_PLAN");
            this.TitleDescription2 = string.Empty;
          }
          else
          {
            // Other error cases show the total error count read fresh from the store.
            this.TitleDescription1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_OVERVIEWSUBHEAD1"), AppContext.LastScanStore.GetLastScanSettings().TotalErrorCount);
            this.TitleDescription2 = this.LastScanSettings.CleanStatus == ScanSTATUS.NOTSTARTED
                                       ? string.Empty
                                       : LocalizedStrings.GetLocalizedString("IDS_OFFER_SCAN_DESC");
          }
        }
        else
        {
          // No errors: only the generic plan text is shown.
          this.TitleDescription1 = LocalizedStrings.GetLocalizedString("IDS_OFFER_SCAN_DESC_PLAN");
          this.TitleDescription2 = string.Empty;
        }
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|SetTitleDescription|", ex);
      }
    }

    /// <summary>
    /// Sets the plan details.
    /// </summary>
    private void SetPlanDetails(OfferTier _appPurchasePlan)
    {
      try
      {
        // The tier is recorded before the null check, so InstantActivate uses the user's choice
        // even before plan data has arrived.
        this.oAppPurchasePlan = _appPurchasePlan;
        if (this.planInfo == null)
        {
          return;
        }

        string strTop = string.Empty;
        string strBottom = string.Empty;
        // string.Format ignores surplus arguments. Unsplit prices therefore take only symbol and
        // whole part: symbol "$", whole part 49 and fraction 99 give "$49" unsplit, and "$49.99"
        // split with separator ".".
        string format = "{0}{1}";

        int intpart = 0;
        int decpart = 0;
        if (this.planInfo.issplit)
        {
          format = "{0}{1}{2}{3}";
        }

        switch (_appPurchasePlan)
        {
          // None is handled exactly like PremiumPlus.
          case OfferTier.None: AppContext.SplitPrice(this.premiumPlusPlan.tprice, ref intpart, ref decpart);
            strTop = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            AppContext.SplitPrice(this.premiumPlusPlan.mprice, ref intpart, ref decpart);
            strBottom = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            // The pay text takes the total, the plan's month count and the monthly price. The
            // total is also the struck-out price, and the discounted total is recomputed from
            // tprice.
            this.OfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_YOU_PAY"), strTop, this.premiumPlusPlan.month, strBottom);
            this.StrikeOfferPrice = strTop;
            this.MonthlyOfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_DISCOUNTED_MONTHS_PRICE"), this.premiumPlusPlan.month, strBottom);
            this.DiscountedOfferPrice = this.FormatBottomDiscountedPrice(this.planInfo, this.premiumPlusPlan);

            break;
          // A tier whose plan was not found in ResetData is null here. Its dereference throws, the
          // catch logs it, and the earlier strings stay in place.
          case OfferTier.PremiumPlus:
            AppContext.SplitPrice(this.premiumPlusPlan.tprice, ref intpart, ref decpart);
            strTop = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            AppContext.SplitPrice(this.premiumPlusPlan.mprice, ref intpart, ref decpart);
            strBottom = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            this.OfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_YOU_PAY"), strTop, this.premiumPlusPlan.month, strBottom);
            this.StrikeOfferPrice = strTop;
            this.MonthlyOfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_DISCOUNTED_MONTHS_PRICE"), this.premiumPlusPlan.month, strBottom);
            this.DiscountedOfferPrice = this.FormatBottomDiscountedPrice(this.planInfo, this.premiumPlusPlan);

            break;
          case OfferTier.Premium:
            AppContext.SplitPrice(this.premiumPlan.tprice, ref intpart, ref decpart);
            strTop = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            AppContext.SplitPrice(this.premiumPlan.mprice, ref intpart, ref decpart);
            strBottom = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            this.OfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_YOU_PAY"), strTop, this.premiumPlan.month, strBottom);
            this.StrikeOfferPrice = strTop;
            this.MonthlyOfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_DISCOUNTED_MONTHS_PRICE"), this.premiumPlan.month, strBottom);
            this.DiscountedOfferPrice = this.FormatBottomDiscountedPrice(this.planInfo, this.premiumPlan);

            break;
          case OfferTier.Standard:
            AppContext.SplitPrice(this.standardPlan.tprice, ref intpart, ref decpart);
            strTop = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            AppContext.SplitPrice(this.standardPlan.mprice, ref intpart, ref decpart);
            strBottom = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            this.OfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_YOU_PAY"), strTop, this.standardPlan.month, strBottom);
            this.StrikeOfferPrice = strTop;
            this.MonthlyOfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_DISCOUNTED_MONTHS_PRICE"), this.standardPlan.month, strBottom);
            this.DiscountedOfferPrice = this.FormatBottomDiscountedPrice(this.planInfo, this.standardPlan);

            break;
          case OfferTier.Basic:
            AppContext.SplitPrice(this.basicPlan.tprice, ref intpart, ref decpart);
            strTop = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            AppContext.SplitPrice(this.basicPlan.mprice, ref intpart, ref decpart);
            strBottom = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            // Basic uses the singular pay and month-price resources, unlike the other tiers.
            this.OfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_YOU_PAY_ONE"), strTop, this.basicPlan.month, strBottom);
            this.StrikeOfferPrice = strTop;
            this.MonthlyOfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_DISCOUNTED_MONTH_PRICE"), this.basicPlan.month, strBottom);
            this.DiscountedOfferPrice = this.FormatBottomDiscountedPrice(this.planInfo, this.basicPlan);

            break;
          case OfferTier.Free:
            // Free clears only the pay text. The strike, monthly and discounted strings keep the
            // previous tier's values and still feed the caption below.
            this.OfferPrice = string.Empty;
            break;
          default:
            // Unrecognised tiers fall back to the premium-plus plan's figures.
            AppContext.SplitPrice(this.premiumPlusPlan.tprice, ref intpart, ref decpart);
            strTop = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            AppContext.SplitPrice(this.premiumPlusPlan.mprice, ref intpart, ref decpart);
            strBottom = string.Format(format, this.planInfo.Symbol, intpart, this.planInfo.PriceSeprator, decpart);

            this.OfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_YOU_PAY"), this.planInfo.Symbol, this.premiumPlusPlan.tprice, this.premiumPlusPlan.month, this.premiumPlusPlan.mprice);
            this.StrikeOfferPrice = strTop;
            this.MonthlyOfferPrice = string.Format(LocalizedStrings.GetLocalizedString("IDS_DISCOUNTED_MONTHS_PRICE"), this.premiumPlusPlan.month, strBottom);
            this.DiscountedOfferPrice = this.FormatBottomDiscountedPrice(this.planInfo, this.premiumPlusPlan);

            break;
        }

        // The percentage and caption are rebuilt after every selection, so they reflect the
        // selected tier's strike and discounted prices rather than those left by ResetData.
        this.PercentageDiscount = string.Format(LocalizedStrings.GetLocalizedString("IDS_DIS_PERC"), Convert.ToInt32(this.Category));
        this.DiscountTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_DIS_TITLE_WHITE"), Convert.ToInt32(this.Category), this.StrikeOfferPrice, this.DiscountedOfferPrice, this.bundleOfferPriceText);
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|SetPlanDetails|", ex);
      }
    }

    /// <summary>
    /// Top prices the format.
    /// </summary>
    /// <param name="_planinfo">The _planinfo.</param>
    /// <param name="_planInfo">The _plan information.</param>
    /// <returns>System.String.</returns>
    private string FormatTopPrice(PlanInfo _planinfo, Plans _planInfo)
    {
      string strReturn = string.Empty;
      try
      {
        int intpart = 0;
        int decpart = 0;
        // The top price is built from the monthly price and returns an empty string if anything
        // throws.
        AppContext.SplitPrice(_planInfo.mprice, ref intpart, ref decpart);
        if (_planinfo.issplit)
        {
          // The resource template receives symbol, whole part, separator and fraction part.
          strReturn = string.Format(LocalizedStrings.GetLocalizedString("IDS_PUR_PRICE_TOP"), _planinfo.Symbol, intpart, _planinfo.PriceSeprator, decpart);
        }
        else
        {
          // Unsplit prices pass empty separator and fraction values, and Trim removes any leading
          // or trailing whitespace the template leaves around them.
          strReturn = string.Format(LocalizedStrings.GetLocalizedString("IDS_PUR_PRICE_TOP"), _planinfo.Symbol, intpart, string.Empty, string.Empty).Trim();
        }
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|FormatTopPrice|", ex);
      }

      return strReturn;
    }

    /// <summary>
    /// Others the price formate.
    /// </summary>
    /// <param name="_planinfo">The _planinfo.</param>
    /// <param name="_planInfo">The _plan information.</param>
    /// <returns>System.String.</returns>
    private string FormatOtherPrice(PlanInfo _planinfo, Plans _planInfo)
    {
      string strReturn = string.Empty;
      try
      {
        int intpart = 0;
        int decpart = 0;
        // Formats the full tprice total. With symbol "$", split parts 59 and 40 and separator "."
        // it gives "$59.40" when split, and "$59" when not.
        AppContext.SplitPrice(_planInfo.tprice, ref intpart, ref decpart);
        if (_planinfo.issplit)
        {
          strReturn = string.Format("{0}{1}{2}{3}", _planinfo.Symbol, intpart, _planinfo.PriceSeprator, decpart);
        }
        else
        {
          strReturn = string.Format("{0}{1}", _planinfo.Symbol, intpart);
        }
      }
      catch (Exception ex)
      {
        // On failure the empty string is returned, so the bound text shows nothing.
        AppContext.Log.LogError("InAppPurchaseViewModel|FormatTopPrice|", ex);
      }

      return strReturn;
    }

    /// <summary>
    /// Bottoms the discounted price.
    /// </summary>
    /// <param name="_planinfo">The _planinfo.</param>
    /// <param name="_planInfo">The _plan information.</param>
    /// <returns>System.String.</returns>
    private string FormatBottomDiscountedPrice(PlanInfo _planinfo, Plans _planInfo)
    {
      string strReturn = string.Empty;
      try
      {
        int intpart = 0;
        int decpart = 0;
        // The integer value of Category is passed as the second argument of GetDiscountedPrice.
        // The returned decimal is then split and formatted exactly like FormatOtherPrice, so
        // discounted and full totals share one layout.
        decimal discountedPrice = AppContext.GetDiscountedPrice(_planInfo.tprice, (int)this.Category);
        AppContext.SplitPrice(discountedPrice, ref intpart, ref decpart);
        if (_planinfo.issplit)
        {
          strReturn = string.Format("{0}{1}{2}{3}", _planinfo.Symbol, intpart, _planinfo.PriceSeprator, decpart);
        }
        else
        {
          strReturn = string.Format("{0}{1}", _planinfo.Symbol, intpart);
        }
      }
      catch (Exception ex)
      {
        AppContext.Log.LogError("InAppPurchaseViewModel|FormatBottomDiscountedPrice|", ex);
      }

      // Returns an empty string when the discount calculation or formatting throws.
      return strReturn;
    }
  }
}
