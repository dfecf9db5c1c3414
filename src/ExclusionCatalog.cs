/*
 * Holds eight lazily resolved exclusion lists, each with a getter that returns the list held in
 * its field and otherwise calls a loader or builder, and a setter that replaces that field. The
 * getters never write the loaded or built list back into the field. TryAddExclusion works
 * separately: it reloads the saved exclusions, appends an item whose extension is new, and
 * persists the list to the exclusions file.
 */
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
    /// <summary>
    /// A null value means the getter falls back to loading the saved exclusions on every call.
    /// </summary>
    private List<ExclusionItem> savedExclusions;
    private List<ExclusionItem> exclusionList2;
    private List<ExclusionItem> exclusionList3;
    private List<ExclusionItem> classesRootExclusions;
    private List<ExclusionItem> currentUserExclusions;
    private List<ExclusionItem> deepScanExclusions;
    private List<ExclusionItem> builtInKeyExclusions;
    private List<ExclusionItem> exclusionList8;
 
    public ExclusionCatalog()
    {
    }
 
    public List<ExclusionItem> GetSavedExclusions()
    {
      // A list passed to SetSavedExclusions takes precedence over loading, and setting null
      // restores the fallback.
      if (this.savedExclusions != null)
        return this.savedExclusions;
      else
        return this.LoadSavedExclusions();
    }
 
    public void SetSavedExclusions(List<ExclusionItem> exclusions)
    {
      this.savedExclusions = exclusions;
    }
 
    public List<ExclusionItem> GetExclusionList2()
    {
      if (this.exclusionList2 != null)
        return this.exclusionList2;
      else
        return this.BuildExclusionList2();
    }
 
    public void SetExclusionList2(List<ExclusionItem> exclusions)
    {
      this.exclusionList2 = exclusions;
    }
 
    public List<ExclusionItem> GetExclusionList3()
    {
      if (this.exclusionList3 != null)
        return this.exclusionList3;
      else
        return this.BuildExclusionList3();
    }
 
    public void SetExclusionList3(List<ExclusionItem> exclusions)
    {
      this.exclusionList3 = exclusions;
    }
 
    public List<ExclusionItem> GetClassesRootExclusions()
    {
      if (this.classesRootExclusions != null)
        return this.classesRootExclusions;
      else
        return this.BuildClassesRootExclusions();
    }
 
    public void SetClassesRootExclusions(List<ExclusionItem> exclusions)
    {
      this.classesRootExclusions = exclusions;
    }
 
    public List<ExclusionItem> GetCurrentUserExclusions()
    {
      if (this.currentUserExclusions != null)
        return this.currentUserExclusions;
      else
        return this.BuildCurrentUserExclusions();
    }
 
    public void SetCurrentUserExclusions(List<ExclusionItem> exclusions)
    {
      this.currentUserExclusions = exclusions;
    }
 
    public List<ExclusionItem> GetDeepScanExclusions()
    {
      if (this.deepScanExclusions != null)
        return this.deepScanExclusions;
      else
        return this.BuildDeepScanExclusions();
    }
 
    public void SetDeepScanExclusions(List<ExclusionItem> exclusions)
    {
      this.deepScanExclusions = exclusions;
    }
 
    public List<ExclusionItem> GetBuiltInKeyExclusions()
    {
      if (this.builtInKeyExclusions != null)
        return this.builtInKeyExclusions;
      else
        return this.BuildBuiltInKeyExclusions();
    }
 
    public void SetBuiltInKeyExclusions(List<ExclusionItem> exclusions)
    {
      this.builtInKeyExclusions = exclusions;
    }
 
    /// <summary>
    /// List 8 falls back to the same builder as the deep-scan list, so both return the deep-scan exclusions
    /// while unset.
    /// </summary>
    public List<ExclusionItem> GetExclusionList8()
    {
      if (this.exclusionList8 != null)
        return this.exclusionList8;
      else
        return this.BuildDeepScanExclusions();
    }
 
    public void SetExclusionList8(List<ExclusionItem> exclusions)
    {
      this.exclusionList8 = exclusions;
    }
 
    /// <summary>
    /// Reads through LoadSavedExclusions instead of the savedExclusions field, so it neither sees
    /// nor updates a list given to the setter.
    /// </summary>
    public ExclusionResult TryAddExclusion(ExclusionItem newItem)
    {
      try
      {
        List<ExclusionItem> exclusionItemList = this.LoadSavedExclusions();
        // Uniqueness is judged by extension alone. For example, if a saved item already has the
        // new item's extension, the result is AlreadyExists and nothing is written.
        if (exclusionItemList.Count<ExclusionItem>(item => item.extension == newItem.extension) == 0)
        {
          // The item is appended only to the freshly loaded local list. That list is then saved as
          // a whole, replacing the file's contents.
          exclusionItemList.Add(newItem);
          // When the save reports false, control falls through to Failed, and the in-memory
          // addition is discarded with the local list.
          if (AppContext.Serializer.SaveListToFile<ExclusionItem>(exclusionItemList, AppContext.GetExclusionsFilePath()))
            return ExclusionResult.Added;
        }
        else
          return ExclusionResult.AlreadyExists;
      }
      catch (Exception ex)
      {
        // The exception is logged and not rethrown, so callers see only the Failed result.
        AppContext.Log.Write("cRegExclusion|AddItemToExclusion|", ex);
      }
      // Failed is returned when the save call reports false or an exception is caught.
      return ExclusionResult.Failed;
    }
  }
