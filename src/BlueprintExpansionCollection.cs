/*
 * Merges all expansions into one lookup, reached through a static instance that is found once and
 * cached. Every query walks the expansions from last to first, so a later expansion overrides an
 * earlier one. For example, with expansions [A, B] that both define "Mine", GetDescription returns
 * B's copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BlueprintExpansionCollection : MonoBehaviour {

	private static BlueprintExpansionCollection _instance;
	public static BlueprintExpansionCollection instance {
		get {
			if (_instance == null) {
				_instance = Hierarchy.GetComponentWithTag<BlueprintExpansionCollection>();
			}
			return _instance;
		}
	}

	public List<BlueprintExpansion> expansions;

	public static BlueprintDescription GetDescription(string blueprintName) {
		// The explicit type argument picks LINQ's Reverse, which yields a reversed sequence and
		// leaves the list's own order untouched.
		return instance
			.expansions
			.Reverse<BlueprintExpansion>()
			.Select((BlueprintExpansion ex) => ex.GetDescription(blueprintName))
			.Where((BlueprintDescription bp) => bp != null)
			.FirstOrDefault();
	}

	/// <summary>
	/// Accepts descriptions whose parentName is null or empty. The next property accepts the
	/// opposite.
	/// </summary>
	public static Predicate<BlueprintDescription> HasParentCondition {
		get { return (bpd) => { return string.IsNullOrEmpty(bpd.parentName); }; }
	}

	public static Predicate<BlueprintDescription> HasNoParentCondition {
		get { return (bpd) => { return !string.IsNullOrEmpty(bpd.parentName); }; }
	}

	public static IEnumerable<BlueprintDescription> GetAllDescriptions(Predicate<BlueprintDescription> condition = null) {
		return instance
			.expansions
			.Reverse<BlueprintExpansion>()
			.SelectMany((BlueprintExpansion ex) => ex.GetAllDescriptions())
			.Where((BlueprintDescription bp) => condition == null || condition(bp));
	}

	public static IEnumerable<BlueprintDescriptionAsset> GetAllDescriptionAssets(Predicate<BlueprintDescriptionAsset> condition = null) {
		return instance
			.expansions
			.Reverse<BlueprintExpansion>()
			.SelectMany((BlueprintExpansion ex) => ex.GetAllDescriptionAssets())
			.Where(bp => condition == null || condition(bp));
	}

}
