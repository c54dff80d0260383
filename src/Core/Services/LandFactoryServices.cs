/*
 * Builds factory records from the bundled "landfactory" JSON asset, overlaid with saved progress
 * from PlayerPrefs, lists active factories, and saves build and production state. Every call
 * reloads and parses the asset, then scans the "landfactory" array. Per-factory keys join a
 * GlobalData.FactoryVariables prefix with the factory id. getFactoryById seeds any missing key
 * from the JSON on first read, after which saved values override the asset; SaveFactoryActived and
 * SaveVariableFactory then update some of those keys. Build costs, maxima, upgrade prices and sell
 * prices are never saved and always come from the JSON.
 */
using System.Collections.Generic;
using Core.ServiceLocal;
using Core.DataObject;
using UnityEngine;
using LitJson;
using Core.Util;

namespace Core.Services
{
		public class LandFactoryServices : LandFactoryLocal
		{
				public LandFactoryServices ()
				{
				}
		
				/// <summary>
				/// Returns a new Factory for the entry whose id equals the argument, merging static
				/// JSON values with saved progress. For a matched id, every saved value that is
				/// missing (type, active flag, level, build state, five harvest times, five item
				/// counts) is first written from the JSON, so the first read fixes the defaults for
				/// that player.
				/// </summary>
				public override Factory getFactoryById (int id)
				{
						Factory lfactory = new Factory ();

						string result = string.Empty;
						// If the asset is absent, textAsset is null and ToString throws.
						TextAsset textAsset = Resources.Load ("landfactory") as TextAsset;
						result = textAsset.ToString ();

						var jd = JsonMapper.ToObject (result);

						// The loop does not stop at the first match. With duplicate ids, later
						// entries overwrite lfactory's static values, but they read saved values
						// that the first match already seeded.
						for (int i = 0; i < jd ["landfactory"].Count; i++) {
				
								if (Utils.GetInt (jd ["landfactory"] [i] ["id"].ToString ()) == id) {
										
										// Id is set only on a match, so an unknown id returns a
										// Factory whose Id keeps its default.
										lfactory.Id = Utils.GetInt (jd ["landfactory"] [i] ["id"].ToString ());
										
										// SaveFactoryActived writes this key from its idFactory
										// argument, so after a save the factory type can differ
										// from the asset's value.
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.typefactory + id + string.Empty)) {
												
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.typefactory + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["typefactory"].ToString ()));
												
												lfactory.Typefactory = Utils.GetInt (jd ["landfactory"] [i] ["typefactory"].ToString ());
												
										} else {
												lfactory.Typefactory = PlayerPrefs.GetInt (GlobalData.FactoryVariables.typefactory + id + string.Empty);
										}
										
										// The JSON property is "active" but the saved key uses the
										// actived prefix. The value is stored as text, so the
										// read-back goes through Utils.IsBool.
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.actived + id + string.Empty)) {
											
												PlayerPrefs.SetString (GlobalData.FactoryVariables.actived + id + string.Empty, jd ["landfactory"] [i] ["active"].ToString ());
											
												lfactory.Actived = Utils.IsBool (jd ["landfactory"] [i] ["active"].ToString ());
										
										} else {
												lfactory.Actived = Utils.IsBool (PlayerPrefs.GetString (GlobalData.FactoryVariables.actived + id + string.Empty));
										}
										
										// Level is seeded here, but no method in this class writes
										// it afterwards.
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.level + id + string.Empty)) {
											
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.level + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["level"].ToString ()));
											
												lfactory.Level = Utils.GetInt (jd ["landfactory"] [i] ["level"].ToString ());
										
										} else {
												lfactory.Level = PlayerPrefs.GetInt (GlobalData.FactoryVariables.level + id + string.Empty);
										}
										
										// Build state is seeded here and later replaced by
										// SaveFactoryActived's statesBuild argument.
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.statesbuild + id + string.Empty)) {
												
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.statesbuild + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["statesbuild"].ToString ()));
												
												lfactory.StatesBuild = Utils.GetInt (jd ["landfactory"] [i] ["statesbuild"].ToString ());
										
										} else {
												lfactory.StatesBuild = PlayerPrefs.GetInt (GlobalData.FactoryVariables.statesbuild + id + string.Empty);
										}
										
										// Build costs in gold, wood, stone and water each have
										// five tiers (the unsuffixed one, then 1 to 4). They are
										// always read from the asset.
										lfactory.Gold = Utils.GetInt (jd ["landfactory"] [i] ["gold"].ToString ());
										lfactory.Gold1 = Utils.GetInt (jd ["landfactory"] [i] ["gold1"].ToString ());
										lfactory.Gold2 = Utils.GetInt (jd ["landfactory"] [i] ["gold2"].ToString ());
										lfactory.Gold3 = Utils.GetInt (jd ["landfactory"] [i] ["gold3"].ToString ());
										lfactory.Gold4 = Utils.GetInt (jd ["landfactory"] [i] ["gold4"].ToString ());						
										
										lfactory.Wood = Utils.GetInt (jd ["landfactory"] [i] ["wood"].ToString ());
										lfactory.Wood1 = Utils.GetInt (jd ["landfactory"] [i] ["wood1"].ToString ());
										lfactory.Wood2 = Utils.GetInt (jd ["landfactory"] [i] ["wood2"].ToString ());
										lfactory.Wood3 = Utils.GetInt (jd ["landfactory"] [i] ["wood3"].ToString ());
										lfactory.Wood4 = Utils.GetInt (jd ["landfactory"] [i] ["wood4"].ToString ());
										
										lfactory.Stone = Utils.GetInt (jd ["landfactory"] [i] ["stone"].ToString ());
										lfactory.Stone1 = Utils.GetInt (jd ["landfactory"] [i] ["stone1"].ToString ());
										lfactory.Stone2 = Utils.GetInt (jd ["landfactory"] [i] ["stone2"].ToString ());
										lfactory.Stone3 = Utils.GetInt (jd ["landfactory"] [i] ["stone3"].ToString ());
										lfactory.Stone4 = Utils.GetInt (jd ["landfactory"] [i] ["stone4"].ToString ());
										
										lfactory.Water = Utils.GetInt (jd ["landfactory"] [i] ["water"].ToString ());
										lfactory.Water1 = Utils.GetInt (jd ["landfactory"] [i] ["water1"].ToString ());
										lfactory.Water2 = Utils.GetInt (jd ["landfactory"] [i] ["water2"].ToString ());
										lfactory.Water3 = Utils.GetInt (jd ["landfactory"] [i] ["water3"].ToString ());
										lfactory.Water4 = Utils.GetInt (jd ["landfactory"] [i] ["water4"].ToString ());

										// The five harvest times are saved progress, seeded once
										// here. No method in this class updates them.
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.timeharvest + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.timeharvest + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["timeharvest"].ToString ()));

												lfactory.Timeharvest = Utils.GetInt (jd ["landfactory"] [i] ["timeharvest"].ToString ());
			
										} else {
												
												// Once the key exists, the saved int is used even if
												// the asset's timeharvest changes.
												lfactory.Timeharvest = PlayerPrefs.GetInt (GlobalData.FactoryVariables.timeharvest + id + string.Empty);
										}

										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.timeharvest1 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.timeharvest1 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["timeharvest1"].ToString ()));
												
												lfactory.Timeharvest1 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvest1"].ToString ());
												
										} else {
												
												lfactory.Timeharvest1 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.timeharvest1 + id + string.Empty);
										}
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.timeharvest2 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.timeharvest2 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["timeharvest2"].ToString ()));
												
												lfactory.Timeharvest2 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvest2"].ToString ());
												
										} else {
												lfactory.Timeharvest2 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.timeharvest2 + id + string.Empty);
										}
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.timeharvest3 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.timeharvest3 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["timeharvest3"].ToString ()));
												
												lfactory.Timeharvest3 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvest3"].ToString ());
												
										} else {
												lfactory.Timeharvest3 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.timeharvest3 + id + string.Empty);
										}
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.timeharvest4 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.timeharvest4 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["timeharvest4"].ToString ()));
												
												lfactory.Timeharvest4 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvest4"].ToString ());
												
										} else {
												lfactory.Timeharvest4 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.timeharvest4 + id + string.Empty);
										}
										
										// Maxima for the harvest-time slots are static data.
										// Nothing in this class compares the saved values against
										// them.
										lfactory.Timeharvestmax = Utils.GetInt (jd ["landfactory"] [i] ["timeharvestmax"].ToString ());
										lfactory.Timeharvestmax1 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvestmax1"].ToString ());
										lfactory.Timeharvestmax2 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvestmax2"].ToString ());
										lfactory.Timeharvestmax3 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvestmax3"].ToString ());
										lfactory.Timeharvestmax4 = Utils.GetInt (jd ["landfactory"] [i] ["timeharvestmax4"].ToString ());

										// Item counts for slots 0 to 4 are seeded one key at a
										// time. SaveVariableFactory later overwrites all five
										// together.
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.numberitems + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["numberitems"].ToString ()));
												
												lfactory.Numberitems = Utils.GetInt (jd ["landfactory"] [i] ["numberitems"].ToString ());
												
										} else {
												lfactory.Numberitems = PlayerPrefs.GetInt (GlobalData.FactoryVariables.numberitems + id + string.Empty);
										}
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.numberitems1 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems1 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["numberitems1"].ToString ()));
												
												lfactory.Numberitems1 = Utils.GetInt (jd ["landfactory"] [i] ["numberitems1"].ToString ());
												
										} else {
												lfactory.Numberitems1 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.numberitems1 + id + string.Empty);
										}
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.numberitems2 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems2 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["numberitems2"].ToString ()));
												
												lfactory.Numberitems2 = Utils.GetInt (jd ["landfactory"] [i] ["numberitems2"].ToString ());
												
										} else {
												lfactory.Numberitems2 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.numberitems2 + id + string.Empty);
										}
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.numberitems3 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems3 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["numberitems3"].ToString ()));
												
												lfactory.Numberitems3 = Utils.GetInt (jd ["landfactory"] [i] ["numberitems3"].ToString ());
												
										} else {
												lfactory.Numberitems3 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.numberitems3 + id + string.Empty);
										}
										if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.numberitems4 + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems4 + id + string.Empty, Utils.GetInt (jd ["landfactory"] [i] ["numberitems4"].ToString ()));
												
												lfactory.Numberitems4 = Utils.GetInt (jd ["landfactory"] [i] ["numberitems4"].ToString ());
												
										} else {
												lfactory.Numberitems4 = PlayerPrefs.GetInt (GlobalData.FactoryVariables.numberitems4 + id + string.Empty);
										}
										
										// Item-count maxima are static, and SaveVariableFactory
										// does not check its inputs against them.
										lfactory.Numberitemsmax = Utils.GetInt (jd ["landfactory"] [i] ["numberitemsmax"].ToString ());
										lfactory.Numberitemsmax1 = Utils.GetInt (jd ["landfactory"] [i] ["numberitemsmax1"].ToString ());
										lfactory.Numberitemsmax2 = Utils.GetInt (jd ["landfactory"] [i] ["numberitemsmax2"].ToString ());
										lfactory.Numberitemsmax3 = Utils.GetInt (jd ["landfactory"] [i] ["numberitemsmax3"].ToString ());
										lfactory.Numberitemsmax4 = Utils.GetInt (jd ["landfactory"] [i] ["numberitemsmax4"].ToString ());
										
										// Upgrade and sell prices, five tiers each, are static
										// data taken from the asset on every call.
										lfactory.Goldupgrade = Utils.GetInt (jd ["landfactory"] [i] ["goldupgrade"].ToString ());
										lfactory.Goldupgrade1 = Utils.GetInt (jd ["landfactory"] [i] ["goldupgrade1"].ToString ());
										lfactory.Goldupgrade2 = Utils.GetInt (jd ["landfactory"] [i] ["goldupgrade2"].ToString ());
										lfactory.Goldupgrade3 = Utils.GetInt (jd ["landfactory"] [i] ["goldupgrade3"].ToString ());
										lfactory.Goldupgrade4 = Utils.GetInt (jd ["landfactory"] [i] ["goldupgrade4"].ToString ());

										lfactory.Goldsell = Utils.GetInt (jd ["landfactory"] [i] ["goldsell"].ToString ());
										lfactory.Goldsell1 = Utils.GetInt (jd ["landfactory"] [i] ["goldsell1"].ToString ());
										lfactory.Goldsell2 = Utils.GetInt (jd ["landfactory"] [i] ["goldsell2"].ToString ());
										lfactory.Goldsell3 = Utils.GetInt (jd ["landfactory"] [i] ["goldsell3"].ToString ());
										lfactory.Goldsell4 = Utils.GetInt (jd ["landfactory"] [i] ["goldsell4"].ToString ());

								}
						}
			
						// When nothing matched, the Factory returned carries only constructor
						// defaults.
						return lfactory;
				}

				/// <summary>
				/// Returns the ids of active factories in asset order. Unlike getFactoryById, it
				/// never seeds keys. An entry with a saved actived key is included when that stored
				/// text parses true through Utils.IsBool.
				/// </summary>
				public override List<int> getIdFactoryActive ()
				{
						List<int> factoryactives = new List<int> ();
						
						string result = string.Empty;
						TextAsset textAsset = Resources.Load ("landfactory") as TextAsset;
						result = textAsset.ToString ();
						
						var jd = JsonMapper.ToObject (result);
						
						for (int i = 0; i < jd ["landfactory"].Count; i++) {
								
								if (!PlayerPrefs.HasKey (GlobalData.FactoryVariables.actived + jd ["landfactory"] [i] ["id"].ToString () + string.Empty)) {
										
										if (Utils.IsBool (jd ["landfactory"] [i] ["active"].ToString ())) {
												factoryactives.Add (Utils.GetInt (jd ["landfactory"] [i] ["id"].ToString ()));
										}
										
								} else {
										
										// The key is built without the trailing string.Empty but
										// is the same text used everywhere else.
										if (Utils.IsBool (PlayerPrefs.GetString (GlobalData.FactoryVariables.actived + jd ["landfactory"] [i] ["id"].ToString ()))) {
												factoryactives.Add (Utils.GetInt (jd ["landfactory"] [i] ["id"].ToString ()));
										}
								}
						}

						return factoryactives;
				}

				/// <summary>
				/// Updates the saved active flag, factory type and build state for id together;
				/// level, harvest times and item counts are left alone. Writes happen only when
				/// some entry's first property, read by position, equals id; otherwise the call has
				/// no effect. Duplicate matches just write the same three values again.
				/// </summary>
				public void SaveFactoryActived (int id, bool actived, int idFactory, int statesBuild)
				{
						string result = string.Empty;
						TextAsset textAsset = Resources.Load ("landfactory") as TextAsset;
						result = textAsset.ToString ();
						
						var jd = JsonMapper.ToObject (result);
						
						for (int i = 0; i < jd ["landfactory"].Count; i++) {
								if (Utils.GetInt (jd ["landfactory"] [i] [0].ToString ()) == id) {
					
										// Stored as "True" or "False" text so the getters'
										// GetString reads find it.
										PlayerPrefs.SetString (GlobalData.FactoryVariables.actived + id + string.Empty, actived.ToString ());
										PlayerPrefs.SetInt (GlobalData.FactoryVariables.typefactory + id + string.Empty, idFactory);
										PlayerPrefs.SetInt (GlobalData.FactoryVariables.statesbuild + id + string.Empty, statesBuild);
								}
						}
				}

				/// <summary>
				/// Replaces all five saved item counts for id in one call, so pass the current
				/// values for slots that should not change. The id is matched the same way as in
				/// SaveFactoryActived. Values are stored as given, including negatives. For
				/// example, SaveVariableFactory(2, 5, 0, 0, 0, 0) sets slot 0 of factory 2 to 5 and
				/// slots 1 to 4 to 0.
				/// </summary>
				public void SaveVariableFactory (int id, int numberitems, int numberitems1, int numberitems2, int numberitems3, int numberitems4)
				{
						string result = string.Empty;
						TextAsset textAsset = Resources.Load ("landfactory") as TextAsset;
						result = textAsset.ToString ();
			
						var jd = JsonMapper.ToObject (result);
			
						for (int i = 0; i < jd ["landfactory"].Count; i++) {
								if (Utils.GetInt (jd ["landfactory"] [i] [0].ToString ()) == id) {
					
										// These keys are the same ones getFactoryById seeds and
										// reads, so the next read of this factory returns the
										// counts written here.
										PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems + id + string.Empty, numberitems);
										PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems1 + id + string.Empty, numberitems1);
										PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems2 + id + string.Empty, numberitems2);
										PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems3 + id + string.Empty, numberitems3);
										PlayerPrefs.SetInt (GlobalData.FactoryVariables.numberitems4 + id + string.Empty, numberitems4);
								}
						}
				}
		}
}
