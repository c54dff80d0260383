/*
 * Builds field records by merging definitions from the bundled "fielddata" JSON text asset with
 * per-field progress kept in PlayerPrefs, and writes that progress back. Every method loads and
 * parses the asset again, then walks its "field" array. Four progress values (active flag, plant
 * id, field status and plant-active flag) live under keys made of a GlobalData.FieldVariables
 * prefix followed by the field id. The first getFieldById call for an id seeds those keys from the
 * JSON, and saved values win from then on. Plant prices and harvest times are never saved and
 * always come from the asset.
 */
using Core.ServiceLocal;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Core.Util;

namespace Core.Services
{
		public class FieldServices : FieldLocal
		{
				public FieldServices ()
				{
				}
		
				/// <summary>
				/// Returns a new Field filled from the entry whose id equals the argument. If no
				/// entry matches, the default-constructed Field is returned and no keys are
				/// written. As a side effect, any missing progress key for a matched id is created
				/// from the JSON, so later changes to the asset's defaults do not reach a player
				/// who already has the keys.
				/// </summary>
				public override Field getFieldById (int id)
				{
						Field lfield = new Field ();

						string result = string.Empty;
						// If the asset is absent, the as-cast yields null and the ToString call
						// below throws.
						TextAsset textAsset = Resources.Load ("fielddata") as TextAsset;
						result = textAsset.ToString ();

						var jd = JsonMapper.ToObject (result);

						// The loop never breaks. With duplicate ids, the last match's JSON values
						// fill lfield, while keys seeded by the first match are read back on later
						// matches.
						for (int i = 0; i < jd ["field"].Count; i++) {
								if (Utils.GetInt (jd ["field"] [i] ["id"].ToString ()) == id) {
					
										lfield.Id = Utils.GetInt (jd ["field"] [i] ["id"].ToString ());

										// The key is the prefix followed by the id's digits, so id
										// 7 gives the active prefix with "7" appended. Booleans
										// are stored as text, so this key is read with GetString
										// and parsed by Utils.IsBool on both paths.
										if (!PlayerPrefs.HasKey (GlobalData.FieldVariables.active + id + string.Empty)) {
												PlayerPrefs.SetString (GlobalData.FieldVariables.active + id + string.Empty, jd ["field"] [i] ["active"].ToString ());
												lfield.Active = Utils.IsBool (jd ["field"] [i] ["active"].ToString ());
										
										} else {
												lfield.Active = Utils.IsBool (PlayerPrefs.GetString (GlobalData.FieldVariables.active + id + string.Empty));
										}

										// Plant id and field status are stored as ints, so they
										// are written with SetInt and read with GetInt.
										if (!PlayerPrefs.HasKey (GlobalData.FieldVariables.idplant + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FieldVariables.idplant + id + string.Empty, Utils.GetInt (jd ["field"] [i] ["idplant"].ToString ()));
												lfield.Idplant = Utils.GetInt (jd ["field"] [i] ["idplant"].ToString ());
										
										} else {
												lfield.Idplant = PlayerPrefs.GetInt (GlobalData.FieldVariables.idplant + id + string.Empty);
										}

										if (!PlayerPrefs.HasKey (GlobalData.FieldVariables.idstatusfield + id + string.Empty)) {
												PlayerPrefs.SetInt (GlobalData.FieldVariables.idstatusfield + id + string.Empty, Utils.GetInt (jd ["field"] [i] ["idstatusfield"].ToString ()));
												lfield.Idstatusfield = Utils.GetInt (jd ["field"] [i] ["idstatusfield"].ToString ());
										
										} else {
												lfield.Idstatusfield = PlayerPrefs.GetInt (GlobalData.FieldVariables.idstatusfield + id + string.Empty);
										}

										if (!PlayerPrefs.HasKey (GlobalData.FieldVariables.activeplant + id + string.Empty)) {
												PlayerPrefs.SetString (GlobalData.FieldVariables.activeplant + id + string.Empty, jd ["field"] [i] ["activeplant"].ToString ());
												lfield.Activeplant = Utils.IsBool (jd ["field"] [i] ["activeplant"].ToString ());
										
										} else {
												lfield.Activeplant = Utils.IsBool (PlayerPrefs.GetString (GlobalData.FieldVariables.activeplant + id + string.Empty));
										}

										// Prices and harvest times for plant slots 0 to 9 are
										// static data. They are never saved, so they always follow
										// the current asset.
										lfield.Priceplant0 = Utils.GetInt (jd ["field"] [i] ["priceplant0"].ToString ());
										lfield.Priceplant1 = Utils.GetInt (jd ["field"] [i] ["priceplant1"].ToString ());
										lfield.Priceplant2 = Utils.GetInt (jd ["field"] [i] ["priceplant2"].ToString ());
										lfield.Priceplant3 = Utils.GetInt (jd ["field"] [i] ["priceplant3"].ToString ());
										lfield.Priceplant4 = Utils.GetInt (jd ["field"] [i] ["priceplant4"].ToString ());
										lfield.Priceplant5 = Utils.GetInt (jd ["field"] [i] ["priceplant5"].ToString ());
										lfield.Priceplant6 = Utils.GetInt (jd ["field"] [i] ["priceplant6"].ToString ());
										lfield.Priceplant7 = Utils.GetInt (jd ["field"] [i] ["priceplant7"].ToString ());
										lfield.Priceplant8 = Utils.GetInt (jd ["field"] [i] ["priceplant8"].ToString ());
										lfield.Priceplant9 = Utils.GetInt (jd ["field"] [i] ["priceplant9"].ToString ());

										lfield.Timeharvest0 = Utils.GetInt (jd ["field"] [i] ["timeharvest0"].ToString ());
										lfield.Timeharvest1 = Utils.GetInt (jd ["field"] [i] ["timeharvest1"].ToString ());
										lfield.Timeharvest2 = Utils.GetInt (jd ["field"] [i] ["timeharvest2"].ToString ());
										lfield.Timeharvest3 = Utils.GetInt (jd ["field"] [i] ["timeharvest3"].ToString ());
										lfield.Timeharvest4 = Utils.GetInt (jd ["field"] [i] ["timeharvest4"].ToString ());
										lfield.Timeharvest5 = Utils.GetInt (jd ["field"] [i] ["timeharvest5"].ToString ());
										lfield.Timeharvest6 = Utils.GetInt (jd ["field"] [i] ["timeharvest6"].ToString ());
										lfield.Timeharvest7 = Utils.GetInt (jd ["field"] [i] ["timeharvest7"].ToString ());
										lfield.Timeharvest8 = Utils.GetInt (jd ["field"] [i] ["timeharvest8"].ToString ());
										lfield.Timeharvest9 = Utils.GetInt (jd ["field"] [i] ["timeharvest9"].ToString ());
								}
						}

						return lfield;
				}

				/// <summary>
				/// Lists the ids of active fields in asset order. Unlike getFieldById, it never
				/// seeds PlayerPrefs. A field that has a saved active key is included when that
				/// stored text parses true.
				/// </summary>
				public override List<int> getIDFieldActive ()
				{
						List<int> fieldactives = new List<int> ();

						string result = string.Empty;
						TextAsset textAsset = Resources.Load ("fielddata") as TextAsset;
						result = textAsset.ToString ();

						var jd = JsonMapper.ToObject (result);

						for (int i = 0; i < jd ["field"].Count; i++) {
								 
								if (!PlayerPrefs.HasKey (GlobalData.FieldVariables.active + jd ["field"] [i] ["id"].ToString () + string.Empty)) {
										
										if (Utils.IsBool (jd ["field"] [i] ["active"].ToString ())) {
												fieldactives.Add (Utils.GetInt (jd ["field"] [i] ["id"].ToString ()));
										}
								
								} else {
										
										// This key is built without the trailing string.Empty, but
										// the resulting text is the same as in the other methods.
										if (Utils.IsBool (PlayerPrefs.GetString (GlobalData.FieldVariables.active + jd ["field"] [i] ["id"].ToString ()))) {
												fieldactives.Add (Utils.GetInt (jd ["field"] [i] ["id"].ToString ()));
										}
								}
						}
						return fieldactives;
				}

				/// <summary>
				/// Overwrites all four saved progress values for id at once, so callers must pass
				/// the current values for those they do not mean to change. Nothing is written
				/// unless the id is found. The match here compares id with each entry's first
				/// property, read by position.
				/// </summary>
				public void SaveFieldActived (int id, bool active, int idPlant, int idStatusField, bool activeplant)
				{
			
						string result = string.Empty;
						TextAsset textAsset = Resources.Load ("fielddata") as TextAsset;
						result = textAsset.ToString ();
			
						var jd = JsonMapper.ToObject (result);
			
						for (int i = 0; i < jd ["field"].Count; i++) {
								if (Utils.GetInt (jd ["field"] [i] [0].ToString ()) == id) {
										
										// bool.ToString stores "True" or "False", which is the
										// text the getters later pass to Utils.IsBool.
										PlayerPrefs.SetString (GlobalData.FieldVariables.active + id + string.Empty, active.ToString ());
										PlayerPrefs.SetInt (GlobalData.FieldVariables.idplant + id + string.Empty, idPlant);
										PlayerPrefs.SetInt (GlobalData.FieldVariables.idstatusfield + id + string.Empty, idStatusField);
										PlayerPrefs.SetString (GlobalData.FieldVariables.activeplant + id + string.Empty, activeplant.ToString ());
								}
						}
				}
		}
}
