/*
 * Lists the kinds of reward as an enum with no other logic.
 */
using UnityEngine;
using Firebase.Analytics;

public enum RewardType
{
	/// <summary>
	/// Values count up from zero, so Cash is 0 and DoubleReward is 8.
	/// </summary>
	Cash,
	Gold,
	Coins,
	Grenades,
	Respawn,
	Crate,
	Flashbang,
	World,
	DoubleReward
}
