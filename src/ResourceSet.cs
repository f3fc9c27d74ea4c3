using System;

/// <summary>
/// Whole amounts of each resource; a struct, so an assignment copies it.
/// </summary>
[Serializable]
public struct ResourceSet {

	public static readonly ResourceSet ZERO = new ResourceSet();

	public int energy;
	public int wood;
	public int stones;
	public int food;
	public int gemstones;

	/// <summary>
	/// Every amount is at least the other's.
	/// </summary>
	public bool ContainsAtLeast(ResourceSet other) {
		return energy >= other.energy
			&& wood >= other.wood
			&& stones >= other.stones
			&& food >= other.food
			&& gemstones >= other.gemstones;
	}

	/// <summary>
	/// None is below zero and at least one is above, so an all-zero set is not strong positive.
	/// </summary>
	public bool IsStrongPositive() {
		bool noneNegative = energy >= 0 && wood >= 0 && stones >= 0 && food >= 0 && gemstones >= 0;
		bool anyPositive = energy > 0 || wood > 0 || stones > 0 || food > 0 || gemstones > 0;
		return noneNegative && anyPositive;
	}

	public static ResourceSet operator +(ResourceSet a, ResourceSet b) {
		return new ResourceSet {
			energy = a.energy + b.energy,
			wood = a.wood + b.wood,
			stones = a.stones + b.stones,
			food = a.food + b.food,
			gemstones = a.gemstones + b.gemstones,
		};
	}

	public static ResourceSet operator -(ResourceSet a, ResourceSet b) {
		return new ResourceSet {
			energy = a.energy - b.energy,
			wood = a.wood - b.wood,
			stones = a.stones - b.stones,
			food = a.food - b.food,
			gemstones = a.gemstones - b.gemstones,
		};
	}
}
