using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using Microsoft.Win32;
using Newtonsoft.Json;
using ElraRo.Settings;

public sealed partial class ExclusionCatalog
  {
    private List<ExclusionItem> exclusionList1;
    private List<ExclusionItem> exclusionList2;
    private List<ExclusionItem> exclusionList3;
    private List<ExclusionItem> exclusionList4;
    private List<ExclusionItem> exclusionList5;
    private List<ExclusionItem> exclusionList6;
    private List<ExclusionItem> exclusionList7;
    private List<ExclusionItem> exclusionList8;
 
    public ExclusionCatalog()
    {
    }
 
    /// <summary>
    /// A built list is returned but never stored in the field, so each call rebuilds it until the
    /// setter is used.
    /// </summary>
    public List<ExclusionItem> GetExclusionList1()
    {
      if (this.exclusionList1 != null)
        return this.exclusionList1;
      else
        return this.BuildExclusionList1();
    }
 
    /// <summary>
    /// Passing null clears the list, and the next get builds it on demand again.
    /// </summary>
    public void SetExclusionList1(List<ExclusionItem> b)
    {
      this.exclusionList1 = b;
    }
 
    public List<ExclusionItem> GetExclusionList2()
    {
      if (this.exclusionList2 != null)
        return this.exclusionList2;
      else
        return this.BuildExclusionList2();
    }
 
    public void SetExclusionList2(List<ExclusionItem> b)
    {
      this.exclusionList2 = b;
    }
 
    public List<ExclusionItem> GetExclusionList3()
    {
      if (this.exclusionList3 != null)
        return this.exclusionList3;
      else
        return this.BuildExclusionList3();
    }
 
    public void SetExclusionList3(List<ExclusionItem> b)
    {
      this.exclusionList3 = b;
    }
 
    public List<ExclusionItem> GetExclusionList4()
    {
      if (this.exclusionList4 != null)
        return this.exclusionList4;
      else
        return this.BuildClassesRootExclusions();
    }
 
    public void SetExclusionList4(List<ExclusionItem> b)
    {
      this.exclusionList4 = b;
    }
 
    public List<ExclusionItem> GetExclusionList5()
    {
      if (this.exclusionList5 != null)
        return this.exclusionList5;
      else
        return this.BuildCurrentUserExclusions();
    }
 
    public void SetExclusionList5(List<ExclusionItem> b)
    {
      this.exclusionList5 = b;
    }
 
    public List<ExclusionItem> GetExclusionList6()
    {
      if (this.exclusionList6 != null)
        return this.exclusionList6;
      else
        return this.BuildDeepScanExclusions();
    }
 
    public void SetExclusionList6(List<ExclusionItem> b)
    {
      this.exclusionList6 = b;
    }
 
    public List<ExclusionItem> GetExclusionList7()
    {
      if (this.exclusionList7 != null)
        return this.exclusionList7;
      else
        return this.BuildExclusionList();
    }
 
    public void SetExclusionList7(List<ExclusionItem> b)
    {
      this.exclusionList7 = b;
    }
 
    /// <summary>
    /// List 8 falls back to the same builder as list 6, so both return the deep-scan exclusions
    /// while unset.
    /// </summary>
    public List<ExclusionItem> GetExclusionList8()
    {
      if (this.exclusionList8 != null)
        return this.exclusionList8;
      else
        return this.BuildDeepScanExclusions();
    }
 
    public void SetExclusionList8(List<ExclusionItem> b)
    {
      this.exclusionList8 = b;
    }
 
    public ExclusionResult TryAddExclusion(ExclusionItem b)
    {
      // Failed is the default; it is returned when the save call reports false or an exception is
      // caught.
      ExclusionResult result = ExclusionResult.Failed;
      try
      {
        List<ExclusionItem> exclusionItemList = this.LoadSavedExclusions();
        // Duplicates are matched only on extension, so a new item with a known extension is
        // rejected even if its other fields differ.
        if (exclusionItemList.Count<ExclusionItem>((Func<ExclusionItem, bool>) (item => item.extension == b.extension)) == 0)
        {
          exclusionItemList.Add(b);
          // Added is returned only when the save call succeeds; if it returns false, the item
          // stays only in the local list and the result is Failed.
          if (AppContext.Serializer.SaveListToFile<ExclusionItem>(exclusionItemList, AppContext.GetExclusionsFilePath()))
            return ExclusionResult.Added;
        }
        else
          return ExclusionResult.AlreadyExists;
      }
      catch (Exception ex)
      {
        // Any exception, including one from loading the saved list, is logged and ends as Failed
        // rather than propagating.
        AppContext.Log.Write("cRegExclusion|AddItemToExclusion|", ex);
      }
      return result;
    }
  }
