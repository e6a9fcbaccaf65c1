/*
 * Extends the authorized-store record with an Address string and a FilterIndex that buckets the
 * free-text StoreType into a StoreTypeFilterEnum category. FilterIndex works in two modes: while
 * the backing field holds the -1 sentinel it derives the category from StoreType on every read.
 * Once a value is assigned, by code or by Json.NET through the "FilterIndex" key, that stored
 * number is returned instead. A later change to StoreType therefore shows up only while no
 * explicit index is set.
 */
using System;
using Newtonsoft.Json;

using DataObjects;

namespace Core
{
    public class MobileAuthorizedStore : AuthorizedStore
    {
		private double _distance;
		/// <summary>
		/// -1 means no explicit index; assigning -1 again switches FilterIndex back to deriving it
		/// from StoreType.
		/// </summary>
		private int _filterIndex = -1;

		[JsonProperty("FilterIndex")]
        public int FilterIndex
        {
            get
			{
				int value = 0;
                if (_filterIndex.Equals(-1))
                {
					// Matching is exact and case-sensitive, so "Pharmacy Only" gives Pharmacy but
					// "pharmacy only" falls to default and gives All; a null StoreType also lands
					// in default.
					switch(StoreType)
					{
						case "Grocer":
						case "Vendor":
						case "Above 50%":
						case "Commissary":
						case "Convenience Store(w/ Gas)":
						case "Convenience Store(w/o Gas)":
						case "Direct Distribution Center":
						case "CVB/PF Market Master":
						case "Independent, 1 or 2 Outlets":
						case "PF Market Master":
						case "Regular Retail":
						case "Small Chain, <=3 Outlets":
						case "Small Grocery Store 1":
						case "Supermarket":
						case "RALRIVEL Only":
							value = (int)StoreTypeFilterEnum.GroceryStore;
							break; 

						case "Grocery w/ Pharmacy inside":
						case "Grocer with Pharmacy":
						case "Warehouse Club Store":
						case "Combination Retail/Pharmacy":
						case "Grocer w/Pharmacy":
						case "Supercenter/Superstore":
						case "Health Food Supplement Store":
                            value = (int)StoreTypeFilterEnum.GrocerWithPharmacy;
							break;

						case "Pharmacy":
						case "Pharmacy Only":
						case "Pharmacy/Drug Store":
							value = (int)StoreTypeFilterEnum.Pharmacy;
							break;

						case "EFG - Exempt Formula Grocer":
							value = (int)StoreTypeFilterEnum.ExemptFormulaGrocer;
							break;

						case "FMNP Only":
						case "Farmer's Market (NP Only)":
							value = (int)StoreTypeFilterEnum.FarmersMarketNPOnly;
							break;
						
						case "Farmer":
						case "Farmers Market":
						case "FMNP and eRALRIVEL":
						case "Farmer's Market":
						case "Farmer's Market (NP and eRALRIVEL)":
						case "FARMERS":
							value = (int)StoreTypeFilterEnum.FarmersMarket;
							break;
						
						case "Above 50% Vendor":
						case "Regular Retail Vendor":
						case "Specialized Foodstore":
						case "Distributor":
						case "Farmer Market":
						case "Military Commissary":
						case "FMNP Farmer Market":
						case "Discount Mass-merchandise Store":
						case "Dollar Store":
						case "Manufacturer":
							value = (int)StoreTypeFilterEnum.All;
							break;

						default:
							value = (int)StoreTypeFilterEnum.All;
							break;
					}
                }
                else
                {
                    value = _filterIndex;
                }
                return value;
            }
            set { _filterIndex = value; }
        }

		/// <summary>
		/// Joins both lines with a comma even when Address2 is empty: Address1 "A" and an empty
		/// Address2 give "A, ".
		/// </summary>
		public string Address => $"{Address1}, {Address2}";
    }
}
