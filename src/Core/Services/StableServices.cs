/*
 * Builds stable records by merging definitions from the bundled "stabledata" JSON text asset with
 * per-stable progress kept in PlayerPrefs, and writes that progress back. Every method loads and
 * parses the asset again, then walks its "stable" array. Five progress values (active flag,
 * pet-active flag, pet id, pet count and stable status) live under keys made of a
 * GlobalData.StableVariables prefix followed by the stable id. The first getStableByID call for an
 * id seeds those keys from the JSON, and saved values win from then on. Pet prices and harvest
 * times are never saved and always come from the asset.
 */
using UnityEngine;
using LitJson;
using Core.Util;

namespace Core.Services
{
		public class StableServices
		{
				public StableServices ()
				{
				}

				/// <summary>
				/// Returns a new Stable filled from the entry whose id equals the argument. If no
				/// entry matches, the default-constructed Stable is returned and no keys are
				/// written. Any missing progress key for a matched id is created from the JSON.
				/// </summary>
				public Stable getStableByID (int id)
				{
						Stable lstable = new Stable ();

						string result = string.Empty;
						TextAsset textAsset = Resources.Load ("stabledata") as TextAsset;
						result = textAsset.ToString ();

						var jd = JsonMapper.ToObject (result);

						for (int i = 0; i < jd ["stable"].Count; i++) {
								if (Utils.GetInt (jd ["stable"] [i] ["id"].ToString ()) == id) {

										lstable.Id = Utils.GetInt (jd ["stable"] [i] ["id"].ToString ());

										// Booleans are stored as text and parsed by Utils.IsBool.
										if (!PlayerPrefs.HasKey (GlobalData.StableVariables.active + id + string.Empty)) {
												PlayerPrefs.SetString (GlobalData.StableVariables.active + id + string.Empty, jd ["stable"] [i] ["active"].ToString ());
												lstable.Active = Utils.IsBool (jd ["stable"] [i] ["active"].ToString ());

										} else {
												lstable.Active = Utils.IsBool (PlayerPrefs.GetString (GlobalData.StableVariables.active + id + string.Empty));
										}

										if (!PlayerPrefs.HasKey (GlobalData.StableVariables.activepet + id + string.Empty)) {
												PlayerPrefs.SetString (GlobalData.StableVariables.activepet + id + string.Empty, jd ["stable"] [i] ["activepet"].ToString ());
												lstable.Activepet = Utils.IsBool (jd ["stable"] [i] ["activepet"].ToString ());

										} else {
												lstable.Activepet = Utils.IsBool (PlayerPrefs.GetString (GlobalData.StableVariables.activepet + id + string.Empty));
										}

										// Pet id, pet count and stable status are stored as ints.
										if (!PlayerPrefs.HasKey (GlobalData.StableVariables.idpet + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.StableVariables.idpet + id + string.Empty, Utils.GetInt (jd ["stable"] [i] ["idpet"].ToString ()));
												lstable.Idpet = Utils.GetInt (jd ["stable"] [i] ["idpet"].ToString ());

										} else {
												lstable.Idpet = PlayerPrefs.GetInt (GlobalData.StableVariables.idpet + id + string.Empty);
										}

										if (!PlayerPrefs.HasKey (GlobalData.StableVariables.numberpet + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.StableVariables.numberpet + id + string.Empty, Utils.GetInt (jd ["stable"] [i] ["numberpet"].ToString ()));
												lstable.Numberpet = Utils.GetInt (jd ["stable"] [i] ["numberpet"].ToString ());

										} else {
												lstable.Numberpet = PlayerPrefs.GetInt (GlobalData.StableVariables.numberpet + id + string.Empty);
										}

										if (!PlayerPrefs.HasKey (GlobalData.StableVariables.idstatusstable + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.StableVariables.idstatusstable + id + string.Empty, Utils.GetInt (jd ["stable"] [i] ["idstatusstable"].ToString ()));
												lstable.Idstatusstable = Utils.GetInt (jd ["stable"] [i] ["idstatusstable"].ToString ());

										} else {
												lstable.Idstatusstable = PlayerPrefs.GetInt (GlobalData.StableVariables.idstatusstable + id + string.Empty);
										}

										// Prices and harvest times for pets 0 to 4 are static data,
										// always read from the asset.
										lstable.Pricepet0 = Utils.GetInt (jd ["stable"] [i] ["pricepet0"].ToString ());
										lstable.Pricepet1 = Utils.GetInt (jd ["stable"] [i] ["pricepet1"].ToString ());
										lstable.Pricepet2 = Utils.GetInt (jd ["stable"] [i] ["pricepet2"].ToString ());
										lstable.Pricepet3 = Utils.GetInt (jd ["stable"] [i] ["pricepet3"].ToString ());
										lstable.Pricepet4 = Utils.GetInt (jd ["stable"] [i] ["pricepet4"].ToString ());

										lstable.Timeharvest0 = Utils.GetInt (jd ["stable"] [i] ["timeharvest0"].ToString ());
										lstable.Timeharvest1 = Utils.GetInt (jd ["stable"] [i] ["timeharvest1"].ToString ());
										lstable.Timeharvest2 = Utils.GetInt (jd ["stable"] [i] ["timeharvest2"].ToString ());
										lstable.Timeharvest3 = Utils.GetInt (jd ["stable"] [i] ["timeharvest3"].ToString ());
										lstable.Timeharvest4 = Utils.GetInt (jd ["stable"] [i] ["timeharvest4"].ToString ());
								}
						}

						return lstable;
				}

				/// <summary>
				/// Overwrites all five saved progress values for id at once, so callers pass the
				/// current values for those they do not mean to change. Nothing is written unless
				/// some entry's first property, read by position, equals id.
				/// </summary>
				public void SaveStableActived (int id, bool active, bool activepet, int idstatusstable, int idpet, int numberpet)
				{
						string result = string.Empty;
						TextAsset textAsset = Resources.Load ("stabledata") as TextAsset;
						result = textAsset.ToString ();

						var jd = JsonMapper.ToObject (result);

						for (int i = 0; i < jd ["stable"].Count; i++) {
								if (Utils.GetInt (jd ["stable"] [i] [0].ToString ()) == id) {

										PlayerPrefs.SetString (GlobalData.StableVariables.active + id + string.Empty, active.ToString ());
										PlayerPrefs.SetString (GlobalData.StableVariables.activepet + id + string.Empty, activepet.ToString ());
										PlayerPrefs.SetInt (GlobalData.StableVariables.idstatusstable + id + string.Empty, idstatusstable);
										PlayerPrefs.SetInt (GlobalData.StableVariables.idpet + id + string.Empty, idpet);
										PlayerPrefs.SetInt (GlobalData.StableVariables.numberpet + id + string.Empty, numberpet);
								}
						}
				}
		}
}
