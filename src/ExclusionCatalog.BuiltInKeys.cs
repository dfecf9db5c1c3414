/*
 * Builds the built-in registry exclusion entries for ExclusionCatalog and hands them back as one
 * list. Most of the list is a fixed set of key paths, each paired with a root hive and the
 * exact-key match type. Keys returned by OwnMachineKeys() are added after it, and a final pass
 * sets Exclude on every entry. The method keeps no state between calls, so each call builds fresh
 * ExclusionItem objects from scratch.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Media.Effects;


using ElraRo.Base;
using ElraRo.Settings;


public sealed partial class ExclusionCatalog
{
		/// <summary>
		/// Builds the full set of registry keys to be marked as excluded. The inline entries come
		/// first, then the OwnMachineKeys() entries under HKEY_LOCAL_MACHINE, and finally every entry is
		/// flagged with Exclude = true. The method returns a new list on each call.
		/// </summary>
		private List<ExclusionItem> BuildBuiltInKeyExclusions()
		{
		// Each inline entry gets its path from a verbatim string literal, so a backslash is a
		// plain separator and not an escape. ToLower() is applied to each literal, which uses the
		// current culture, so @"ADCS\CLSID" is stored as "adcs\clsid". Every inline path is
		// written without a hive prefix and is relative to the RegHive set beside it. Most paths
		// end in a \CLSID or \DefaultIcon subkey. The ".eml" entry is a single top-level key name
		// with no subkey.
		List<ExclusionItem> exclusionItems = new List<ExclusionItem>()
		{
			new ExclusionItem()
			{
				// Nearly every inline entry uses HKEY_CLASSES_ROOT. The App Paths entry for
				// migwiz.exe is the one inline entry under HKEY_LOCAL_MACHINE. It sits among the
				// class-root entries rather than with the OwnMachineKeys() entries appended later.
				// Every inline entry uses eExclusionType.KeyExact. Moving an entry to a different
				// hive or match type means changing that entry's own initializer, because nothing
				// later in the method resets RegHive or ExclusionType.
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"ADCS\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"HeaderFooter.HeaderFooter.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Search.CustomWordbreaker\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Search.CustomWordbreaker.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"AudioVBScript\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"AudioVBScript.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.DBEngine.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.Field.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.Group.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.Index.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.PrivateDBEngine.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.QueryDef.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.Relation.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.TableDef.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DAO.User.36\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"DirectXFile\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"ehGLID.GLIDPlugInUDCR\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"ehGLID.GLIDPlugInUDCR.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"IMEPad.HWR.TCIME\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"IMEPad.HWR.TCIME7\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"JRO.JetEngine\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"JRO.JetEngine.2.6\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"JRO.Replica\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"JRO.Replica.2.6\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicAudioPath\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicAudioPath.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicAuditionTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicAuditionTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicBand\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicBand.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicBandTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicBandTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicChordMap\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicChordMap.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicChordMapTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicChordMapTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicChordTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicChordTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicCommandTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicCommandTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicComposer\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicComposer.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicGraph\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicGraph.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicLyricsTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicLyricsTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicMarkerTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicMarkerTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicMotifTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicMotifTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicMuteTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicMuteTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicParamControlTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicParamControlTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicPerformance\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicPerformance.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScripSourceCodeLoader\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScripSourceCodeLoader.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScript\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScript.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpAudioPath\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpAudioPath.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpAudioPathConfig\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpAudioPathConfig.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpPerformance\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpPerformance.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpSegment\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpSegment.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpSegmentState\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptAutoImpSegmentState.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicScriptTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSection\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSection.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSegment\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSegment.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSegmentState\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSegmentState.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSegTriggerTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSegTriggerTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSeqTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSeqTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSignPostTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSignPostTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicStyle\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicStyle.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicStyleTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicStyleTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSysExTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicSysExTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicTemplate\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicTemplate.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicTempoTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicTempoTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicTimeSigTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicTimeSigTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicWaveTrack\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.DirectMusicWaveTrack.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.Jet.OLEDB.4.0\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Microsoft.Jet.OLEDB.4.0Errors\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSDAORA\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSDAORA ErrorLookup\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSDAORA ErrorLookup.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSDAORA.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSScriptControl.ScriptControl\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSScriptControl.ScriptControl.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSTTSDecWrp.DecObj\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MSTTSDecWrp.DecObj.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"ScriptControl\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Search.CustomWordbreaker\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Search.CustomWordbreaker.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Search.MAPI2Handler\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Search.MAPI2Handler.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VsaVbRT.8.0\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @".eml".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"RDSServer.DataFactory\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"RDSServer.DataFactory.6.0\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"SAPIEngine.TTSEngine\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"SAPIEngine.TTSEngine.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VideoRenderCtl.VideoRenderCtl.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"MailFileAtt\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"mapifvbx.object\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"mapifvbx.object.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Connection Manager Profile\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.cs.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.csproj.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.datasource.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.resx.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.settings.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.snippet.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.snk.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.user.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.vb.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.vbproj.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.vssettings.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.vstemplate.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.xsc.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"VSTA.xss.8.0\DefaultIcon".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"SAPI_OneCoreEngine.TTSEngine\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"SAPI_OneCoreEngine.TTSEngine.1\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
				RegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\migwiz.exe".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.FCS.FcsCompensator\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.FCS.FCService\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.FCS.FcsEvents\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.FCS.FcsSession\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.FCS.ProjectInstaller\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.FCS.ShareInfoSession\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.XmlDigitalSignature.XmlSigner\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
			new ExclusionItem()
			{
				RegHive = cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT,
				RegKey = @"Intuit.QuickBooks.XmlDigitalSignature.XmlVerifier\CLSID".ToLower(),
				ExclusionType = eExclusionType.KeyExact,
			},
		};

		// Each string from OwnMachineKeys() is added under HKEY_LOCAL_MACHINE, whatever hive the string
		// itself might suggest. It is added as it comes, with no ToLower() applied, unlike every
		// inline entry above. These entries are appended after the fixed ones, so list order puts
		// the inline keys first. Nothing here removes repeats, so a key that is already in the
		// list, or that OwnMachineKeys() yields twice, becomes a second entry. If OwnMachineKeys() yields nothing, the
		// list holds only the inline entries.
		OwnMachineKeys().ForEach(value => exclusionItems.Add(new ExclusionItem()
		{
			RegHive = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE,
			RegKey = value,
			ExclusionType = eExclusionType.KeyExact,
		}));

		// Exclude is set on every entry in one pass after the list is complete, so the inline
		// entries and the OwnMachineKeys() entries come out the same. Any entry added after this line would
		// keep its default Exclude value. Any later addition therefore belongs above this pass.
		exclusionItems.ForEach(exItem => exItem.Exclude = true);

		// The list and every ExclusionItem in it were created during this call. A caller can
		// therefore add, remove or edit entries without changing what the next call returns. By
		// this point every entry already has Exclude set to true.
		return exclusionItems;
	}
}
