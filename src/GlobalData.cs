/*
 * Groups the string keys under which factory, field and stable values are stored and read, as
 * static read-only fields in three nested classes.
 */
using UnityEngine;

/// <summary>
/// Holds no instance data and only serves as a namespace for the key classes.
/// </summary>
public class GlobalData {

	public class FactoryVariables{
		/// <summary>
		/// The key text is "typefacetory", not the field name, so stored data is under that
		/// spelling and has to be read through this constant.
		/// </summary>
		public static readonly string typefactory	= "typefacetory";
		public static readonly string actived		= "actived";
		public static readonly string level			= "level";
		public static readonly string statesbuild	= "statesbuild";

		/// <summary>
		/// Each per-factory value has an unsuffixed key plus four numbered ones, five keys in all.
		/// </summary>
		public static readonly string timeharvest	= "timeharvest";
		public static readonly string timeharvest1	= "timeharvest1";
		public static readonly string timeharvest2	= "timeharvest2";
		public static readonly string timeharvest3	= "timeharvest3";
		public static readonly string timeharvest4	= "timeharvest4";

		/// <summary>
		/// The maximum time, item count, item maximum, upgrade and sell keys follow the same
		/// five-key pattern.
		/// </summary>
		public static readonly string timeharvestmax	= "timeharvestmax";
		public static readonly string timeharvestmax1	= "timeharvestmax1";
		public static readonly string timeharvestmax2	= "timeharvestmax2";
		public static readonly string timeharvestmax3	= "timeharvestmax3";
		public static readonly string timeharvestmax4	= "timeharvestmax4";

		public static readonly string numberitems	= "numberitems";
		public static readonly string numberitems1	= "numberitems1";
		public static readonly string numberitems2	= "numberitems2";
		public static readonly string numberitems3	= "numberitems3";
		public static readonly string numberitems4	= "numberitems4";
		
		public static readonly string numberitemsmax	= "numberitemsmax";
		public static readonly string numberitemsmax1	= "numberitemsmax1";
		public static readonly string numberitemsmax2	= "numberitemsmax2";
		public static readonly string numberitemsmax3	= "numberitemsmax3";
		public static readonly string numberitemsmax4	= "numberitemsmax4";
		
		public static readonly string goldupgrade	= "goldupgrade";
		public static readonly string goldupgrade1	= "goldupgrade1";
		public static readonly string goldupgrade2	= "goldupgrade2";
		public static readonly string goldupgrade3	= "goldupgrade3";
		public static readonly string goldupgrade4	= "goldupgrade4";
		
		public static readonly string goldsell		= "goldsell";
		public static readonly string goldsell1		= "goldsell1";
		public static readonly string goldsell2		= "goldsell2";
		public static readonly string goldsell3		= "goldsell3";
		public static readonly string goldsell4		= "goldsell4";
	}

	/// <summary>
	/// Key names for field data; the planting price and harvest time keys are numbered 0 to 9.
	/// </summary>
	public class FieldVariables{
		/// <summary>
		/// trang thai active 
		/// true - ruong dang duoc su dung, 
		/// false - khong duoc su dung
		/// </summary>
		public static readonly string active		= "active";
		public static readonly string idplant		= "idplant";
		
		public static readonly string idstatusfield	= "idstatusfield";
		
		public static readonly string activeplant 	= "activeplant";
		
		/// <summary>
		/// The price for index n is read under "priceplant" followed by n, for example priceplant4.
		/// </summary>
		public static readonly string priceplant0	= "priceplant0";
		public static readonly string priceplant1	= "priceplant1";
		public static readonly string priceplant2	= "priceplant2";
		public static readonly string priceplant3	= "priceplant3";
		public static readonly string priceplant4	= "priceplant4";
		public static readonly string priceplant5	= "priceplant5";
		public static readonly string priceplant6	= "priceplant6";
		public static readonly string priceplant7	= "priceplant7";
		public static readonly string priceplant8	= "priceplant8";
		public static readonly string priceplant9	= "priceplant9";
		
		/// <summary>
		/// The texts timeharvest0 to timeharvest3 also appear in StableVariables, and timeharvest1
		/// to timeharvest4 appear in FactoryVariables, so the key text alone does not show which
		/// kind of object a value belongs to.
		/// </summary>
		public static readonly string timeharvest0	= "timeharvest0";
		public static readonly string timeharvest1	= "timeharvest1";
		public static readonly string timeharvest2	= "timeharvest2";
		public static readonly string timeharvest3	= "timeharvest3";
		public static readonly string timeharvest4	= "timeharvest4";
		public static readonly string timeharvest5	= "timeharvest5";
		public static readonly string timeharvest6	= "timeharvest6";
		public static readonly string timeharvest7	= "timeharvest7";
		public static readonly string timeharvest8	= "timeharvest8";
		public static readonly string timeharvest9	= "timeharvest9";
	}
	
	/// <summary>
	/// Keys for stable data; active and timeharvest0 to timeharvest3 repeat the text of
	/// FieldVariables keys.
	/// </summary>
	public class StableVariables{
		public static readonly string active			= "active";

		public static readonly string activepet			= "activepet";
		public static readonly string idpet				= "idpet";
		public static readonly string numberpet			= "numberpet";
		public static readonly string idstatusstable	= "idstatusstable";

		/// <summary>
		/// The pet price keys are numbered 0 to 3, four in all, which matches the four timeharvest
		/// keys below.
		/// </summary>
		public static readonly string pricepet0			= "pricepet0";
		public static readonly string pricepet1			= "pricepet1";
		public static readonly string pricepet2			= "pricepet2";
		public static readonly string pricepet3			= "pricepet3";
		
		public static readonly string timeharvest0		= "timeharvest0";
		public static readonly string timeharvest1		= "timeharvest1";
		public static readonly string timeharvest2		= "timeharvest2";
		public static readonly string timeharvest3		= "timeharvest3";
	}
}
