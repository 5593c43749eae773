/*
 * Defines the vocabulary for turning an uploaded sale withholding return into the internal table.
 * Each COL_1023R_ constant is the literal text of a source heading, and each COL_ADPTR_ constant
 * is the matching internal column name. The two sets pair up by the suffix of the constant name,
 * not by equal text. The adapted set also adds computed columns that have no source heading. The
 * class holds two tables, one for the rows as read and one for the adapted rows, plus two
 * column-count limits.
 */

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
	public partial class Adaptor1023R : IAdaptor
	{
		#region Constants - COL_1023R_XXX

		/// <summary>
		/// Prepended to every COL_ADPTR_ name, so an adapted name such as "_State" or "_Buyer ZIP"
		/// never equals the source heading "State" or "Buyer ZIP", and the leading underscore tells
		/// the two kinds apart. The prefix itself is private, but const initializers are folded at
		/// compile time, so each public COL_ADPTR_ value already contains it as literal text.
		/// </summary>
		private const string TEMP_COL_PREFIX = "_";

		/// <summary>
		/// Private, so only this class can use this label; it is separate from both heading sets
		/// and names no column.
		/// </summary>
		private const string FILE_PROCESSING_ERROR = "File Processing";

		//Field name of the common data-set (Common across records)
		public const string COL_1023R_SELLER_NUMBER			   = "Seller Num";
		/// <summary>
		/// Headings are the literal text of the source columns, so any change of spelling, spacing,
		/// punctuation or case changes which heading is named. Seller Num, declared just above, has
		/// no COL_ADPTR_ partner with the same suffix.
		/// </summary>
		public const string COL_1023R_TAX_YEAR					= "Tax Year";
		public const string COL_1023R_ID_NUMBER					 = "ID Number";
		public const string COL_1023R_ID_TYPE					   = "ID Type";      
		/// <summary>
		/// First Name, Last Name and the two Other Name lines have no same-suffix adapted partners;
		/// the adapted set instead has two name-line columns, Name1Last and Name2First, plus
		/// IndividualOrOther.
		/// </summary>
		public const string COL_1023R_FIRST_NAME					= "First Name";
		public const string COL_1023R_MIDDLE_INITIAL				= "MI";
		public const string COL_1023R_LAST_NAME					 = "Last Name";
		public const string COL_1023R_OTHER_NAME_LINE1			  = "Other Name Line 1";  
		public const string COL_1023R_OTHER_NAME_LINE2			  = "Other Name Line 2";
		public const string COL_1023R_SPOUSE_RDP_ID_NUMBER		  = "Spouse/RDP ID Number";
		public const string COL_1023R_SPOUSE_RDP_ID_TYPE			= "Spouse/RDP ID Type";  
		public const string COL_1023R_SPOUSE_RDP_FIRST_NAME		 = "Spouse/RDP First Name";
		public const string COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL	 = "Spouse/RDP MI";
		public const string COL_1023R_SPOUSE_RDP_LAST_NAME		  = "Spouse/RDP Last Name";  
		public const string COL_1023R_ADDRESS_LINE1				 = "Address Line 1";
		public const string COL_1023R_ADDRESS_LINE2				 = "Address Line 2";
		public const string COL_1023R_CITY						  = "City";
		public const string COL_1023R_STATE						 = "State";
		public const string COL_1023R_ZIP5						  = "Zip 5";
		public const string COL_1023R_ZIP4						  = "Zip 4";
		public const string COL_1023R_COUNTRY					   = "Country";
	

		//Field name of the Property data-set (Specific to individual entities, and hence part of the loop structure)
		public const string COL_1023R_PARCEL_NUMBER				 = "Parcel Number";
		/// <summary>
		/// From here the headings describe one property sale each. The property, buyer and basis
		/// groups below all pair with the COL_ADPTR_ set by suffix.
		/// </summary>
		public const string COL_1023R_PARCEL_COUNTY				 = "County";
		public const string COL_1023R_PROPERTY_ADDRESS			  = "Property Address";
		public const string COL_1023R_PROPERTY_CITY				 = "Property City";
		public const string COL_1023R_ESCROW_EXCHANGE_NUMBER		= "Escrow/Exchange Number";
		public const string COL_1023R_CLOSING_DATE				  = "Closing Date";
		/// <summary>
		/// The constant name abbreviates the heading, but the heading text keeps its apostrophe, so
		/// a lookup needs the exact text "Amt Should've Been Withheld".
		/// </summary>
		public const string COL_1023R_AMT_SHLDVE_BEEN_WITHHELD	  = "Amt Should've Been Withheld";  
		/// <summary>
		/// Transaction Type and Withholding Calculation pair with adapted names that read
		/// differently, "_PaymentType" and "_WithholdingRate", so the constant suffix, not the
		/// text, links them.
		/// </summary>
		public const string COL_1023R_TRANSACTION_TYPE			  = "Transaction Type";
		public const string COL_1023R_WITHHOLDING_CALCULATION	   = "Withholding Calculation";
		public const string COL_1023R_AMOUNT_WITHHELD			   = "Amount Withheld";
		public const string COL_1023R_EXEMPTION_STATUS			  = "Exemption Status";
		public const string COL_1023R_EXEMPTION_TYPE				= "Exemption Type";
		public const string COL_1023R_REMITTER_ENTITY_TYPE		  = "Remitter Entity Type";
		public const string COL_1023R_SELLER_TRUST_TYPE			 = "Seller Trust Type";
		public const string COL_1023R_PHONE_NUMBER				  = "Phone Number";
		public const string COL_1023R_TOTAL_SALES_PRICE			 = "Total Sales Price";
		public const string COL_1023R_OWNERSHIP_PERCENTAGE		  = "Ownership Percentage";
		
		public const string COL_1023R_BUYER_BUSINESS_NAME			= "Buyer Business Name";
		public const string COL_1023R_BUYER_FIRST_NAME			   = "Buyer First Name";
		public const string COL_1023R_BUYER_MI					   = "Buyer MI";
		public const string COL_1023R_BUYER_LAST_NAME				= "Buyer Last Name";   
		public const string COL_1023R_BUYER_ID_TYPE				  = "Buyer ID Type";
		public const string COL_1023R_BUYER_ID_NUMBER				= "Buyer ID Number";
		public const string COL_1023R_BUYER_BUS_ID_TYPE			  = "Buyer BUS ID Type";
		public const string COL_1023R_BUYER_BUS_ID_NUMBER			= "Buyer BUS ID Number";
		
		public const string COL_1023R_BUYER_ADDRESS				 = "Buyer Address";
		public const string COL_1023R_BUYER_ADDRESS2				= "Buyer Address2";
		public const string COL_1023R_BUYER_CITY					= "Buyer City";
		public const string COL_1023R_BUYER_STATE					= "Buyer State";
		public const string COL_1023R_BUYER_ZIP					 = "Buyer ZIP";
		public const string COL_1023R_BUYER_COUNTRY				 = "Buyer Country";
		public const string COL_1023R_BUYER_PHONE					= "Buyer Phone";
		public const string COL_1023R_BUYER_SPOUSE_FIRST_NAME		= "Buyer Spouse First Name";
		public const string COL_1023R_BUYER_SPOUSE_MI				= "Buyer Spouse MI";
		public const string COL_1023R_BUYER_SPOUSE_LAST_NAME		 = "Buyer Spouse Last Name";  
		public const string COL_1023R_BUYER_SPOUSE_ID_TYPE		   = "Buyer Spouse ID Type";
		public const string COL_1023R_BUYER_SPOUSE_ID_NUMBER		 = "Buyer Spouse ID Number";

		/// <summary>
		/// These amounts are the raw inputs for the basis figures; the adapted set places derived
		/// totals among them that no heading supplies.
		/// </summary>
		public const string COL_1023R_PROMISSORY_NOTE_AMT			= "Promissory Note Amt";
		public const string COL_1023R_INSTALLMENT_AMT				= "Installment Amt";
		public const string COL_1023R_INTEREST_RATE				  = "Interest Rate";
		/// <summary>
		/// "RePayment Period" keeps its capital P, and the adapted name repeats it after the
		/// prefix.
		/// </summary>
		public const string COL_1023R_REPAYMENT_PERIOD			   = "RePayment Period";
		public const string COL_1023R_SELLING_EXPENSES			   = "Selling Expenses";
		public const string COL_1023R_PURCHASE_PRICE				= "Purchase Price";
		public const string COL_1023R_PAID_POINTS					= "Paid Points";
		public const string COL_1023R_DEPRECIATION				  = "Depreciation";
		/// <summary>
		/// The heading reads "Decrease to Basis" with a lowercase "to", while the adapted name
		/// reads "_Decrease To Basis", so the two differ by more than the prefix.
		/// </summary>
		public const string COL_1023R_DECREASE_TO_BASIS			 = "Decrease to Basis";
		public const string COL_1023R_COST_ADDITIONS_IMPROVE		= "Cost Additions Improve";
		public const string COL_1023R_OTHER_INCREASES_TO_BASIS	   = "Other Increases To Basis";
		public const string COL_1023R_PASSIVE_ACTIVITY_LOSSES		= "Passive Activity Losses";

		#endregion

		#region Constants - COL_ADPTR_XXX

		//Field name of the common data-set (Common across records)
		public const string COL_ADPTR_TAX_YEAR					= TEMP_COL_PREFIX + "TaxYear";
		/// <summary>
		/// Adapted names for the common data follow the source order but use compact words without
		/// spaces, for example "_TaxYear" for the heading "Tax Year".
		/// </summary>
		public const string COL_ADPTR_ID_NUMBER					 = TEMP_COL_PREFIX +  "IdNumber";
		public const string COL_ADPTR_ID_TYPE					   = TEMP_COL_PREFIX +  "IdType";
		/// <summary>
		/// IndividualOrOther has no COL_1023R_ heading, so its value cannot be copied straight from
		/// a source column.
		/// </summary>
		public const string COL_ADPTR_INDIVIDUAL_OTHER			  = TEMP_COL_PREFIX +  "IndividualOrOther";    
		public const string COL_ADPTR_LINE1_LAST_NAME			   = TEMP_COL_PREFIX +  "Name1Last";
		public const string COL_ADPTR_LINE2_FIRST_NAME			  = TEMP_COL_PREFIX +  "Name2First";  
		public const string COL_ADPTR_MIDDLE_INITIAL				= TEMP_COL_PREFIX +  "MI"; 
		public const string COL_ADPTR_SPOUSE_RDP_ID_NUMBER		  = TEMP_COL_PREFIX +  "SpouseIdNumber";
		public const string COL_ADPTR_SPOUSE_RDP_ID_TYPE			= TEMP_COL_PREFIX +  "SpouseIdType";
		public const string COL_ADPTR_SPOUSE_RDP_FIRST_NAME		 = TEMP_COL_PREFIX +  "SpouseFirstName";
		public const string COL_ADPTR_SPOUSE_RDP_MIDDLE_INITIAL	 = TEMP_COL_PREFIX +  "SpouseMI";    
		public const string COL_ADPTR_SPOUSE_RDP_LAST_NAME		  = TEMP_COL_PREFIX +  "SpouseLastName";
		public const string COL_ADPTR_ADDRESS_LINE1				 = TEMP_COL_PREFIX +  "Address1";    
		public const string COL_ADPTR_ADDRESS_LINE2				 = TEMP_COL_PREFIX +  "Address2";
		public const string COL_ADPTR_CITY						  = TEMP_COL_PREFIX +  "City";
		public const string COL_ADPTR_STATE						 = TEMP_COL_PREFIX +  "State";
		public const string COL_ADPTR_ZIP5						  = TEMP_COL_PREFIX +  "Zip5";    
		public const string COL_ADPTR_ZIP4						  = TEMP_COL_PREFIX +  "Zip4";
		public const string COL_ADPTR_COUNTRY					   = TEMP_COL_PREFIX +  "Country";
		
		//Field name of the Property data-set (Specific to individual entities, and hence part of the loop structure)
		public const string COL_ADPTR_PARCEL_NUMBER				 = TEMP_COL_PREFIX +  "ParcelNumber";
		public const string COL_ADPTR_PARCEL_COUNTY				 = TEMP_COL_PREFIX +  "ParcelCounty";
		public const string COL_ADPTR_PROPERTY_ADDRESS			  = TEMP_COL_PREFIX +  "PropertyAddress";
		public const string COL_ADPTR_PROPERTY_CITY				 = TEMP_COL_PREFIX +  "PropertyCity";
		/// <summary>
		/// Several adapted names shorten or reword their headings. "Escrow/Exchange Number" becomes
		/// "_EscrowNumber" and drops the slash, and "Closing Date" becomes "_ClosingDate".
		/// </summary>
		public const string COL_ADPTR_ESCROW_EXCHANGE_NUMBER		= TEMP_COL_PREFIX +  "EscrowNumber";
		public const string COL_ADPTR_CLOSING_DATE				  = TEMP_COL_PREFIX +  "ClosingDate";  
		public const string COL_ADPTR_TRANSACTION_TYPE			  = TEMP_COL_PREFIX +  "PaymentType";
		public const string COL_ADPTR_WITHHOLDING_CALCULATION	   = TEMP_COL_PREFIX +  "WithholdingRate";
		public const string COL_ADPTR_AMOUNT_WITHHELD			   = TEMP_COL_PREFIX +  "AmountWithheld";
		public const string COL_ADPTR_AMT_SHLDVE_BEEN_WITHHELD	  = TEMP_COL_PREFIX +  "AmtShouldveBeenWithheld";   
		/// <summary>
		/// From Exemption Status onward the adapted names no longer compact the text. They repeat
		/// the heading with its spaces after the prefix, as in "_Exemption Status", so no single
		/// naming rule produces both styles.
		/// </summary>
		public const string COL_ADPTR_EXEMPTION_STATUS			  = TEMP_COL_PREFIX +  "Exemption Status";
		public const string COL_ADPTR_EXEMPTION_TYPE				= TEMP_COL_PREFIX +  "Exemption Type";
		public const string COL_ADPTR_REMITTER_ENTITY_TYPE		  = TEMP_COL_PREFIX +  "Remitter Entity Type";
		public const string COL_ADPTR_SELLER_TRUST_TYPE			 = TEMP_COL_PREFIX +  "Seller Trust Type";
		public const string COL_ADPTR_PHONE_NUMBER				  = TEMP_COL_PREFIX +  "Phone Number";
		public const string COL_ADPTR_TOTAL_SALES_PRICE			 = TEMP_COL_PREFIX +  "Total Sales Price";
		public const string COL_ADPTR_OWNERSHIP_PERCENTAGE		  = TEMP_COL_PREFIX +  "Ownership Percentage";
		
		public const string COL_ADPTR_BUYER_BUSINESS_NAME			= TEMP_COL_PREFIX +  "Buyer Business Name";
		public const string COL_ADPTR_BUYER_FIRST_NAME			   = TEMP_COL_PREFIX +  "Buyer First Name";
		public const string COL_ADPTR_BUYER_MI					   = TEMP_COL_PREFIX +  "Buyer MI";
		public const string COL_ADPTR_BUYER_LAST_NAME				= TEMP_COL_PREFIX +  "Buyer Last Name";   
		public const string COL_ADPTR_BUYER_ID_TYPE				  = TEMP_COL_PREFIX +  "Buyer ID Type";
		public const string COL_ADPTR_BUYER_ID_NUMBER				= TEMP_COL_PREFIX +  "Buyer ID Number";
		public const string COL_ADPTR_BUYER_BUS_ID_TYPE			  = TEMP_COL_PREFIX +  "Buyer BUS ID Type";
		public const string COL_ADPTR_BUYER_BUS_ID_NUMBER			= TEMP_COL_PREFIX +  "Buyer BUS ID Number";
		
		public const string COL_ADPTR_BUYER_ADDRESS				 = TEMP_COL_PREFIX +  "Buyer Address";
		public const string COL_ADPTR_BUYER_ADDRESS2				= TEMP_COL_PREFIX +  "Buyer Address2";
		public const string COL_ADPTR_BUYER_CITY					= TEMP_COL_PREFIX +  "Buyer City";
		public const string COL_ADPTR_BUYER_STATE					= TEMP_COL_PREFIX +  "Buyer State";
		public const string COL_ADPTR_BUYER_ZIP					 = TEMP_COL_PREFIX +  "Buyer ZIP";
		public const string COL_ADPTR_BUYER_COUNTRY				 = TEMP_COL_PREFIX +  "Buyer Country";
		public const string COL_ADPTR_BUYER_PHONE					= TEMP_COL_PREFIX +  "Buyer Phone";
		public const string COL_ADPTR_BUYER_SPOUSE_FIRST_NAME		= TEMP_COL_PREFIX +  "Buyer Spouse First Name";
		public const string COL_ADPTR_BUYER_SPOUSE_MI				= TEMP_COL_PREFIX +  "Buyer Spouse MI";
		public const string COL_ADPTR_BUYER_SPOUSE_LAST_NAME		 = TEMP_COL_PREFIX +  "Buyer Spouse Last Name";
		public const string COL_ADPTR_BUYER_SPOUSE_ID_TYPE		   = TEMP_COL_PREFIX +  "Buyer Spouse ID Type";
		public const string COL_ADPTR_BUYER_SPOUSE_ID_NUMBER		 = TEMP_COL_PREFIX +  "Buyer Spouse ID Number";

		public const string COL_ADPTR_PROMISSORY_NOTE_AMT			= TEMP_COL_PREFIX +  "Promissory Note Amt";
		public const string COL_ADPTR_INSTALLMENT_AMT				= TEMP_COL_PREFIX +  "Installment Amt";
		public const string COL_ADPTR_INTEREST_RATE				  = TEMP_COL_PREFIX +  "Interest Rate";
		public const string COL_ADPTR_REPAYMENT_PERIOD			   = TEMP_COL_PREFIX +  "RePayment Period";
		public const string COL_ADPTR_SELLING_EXPENSES			   = TEMP_COL_PREFIX +  "Selling Expenses";
		/// <summary>
		/// Amt Realized has no source heading; it is one of the computed amounts and sits between
		/// Selling Expenses and Purchase Price.
		/// </summary>
		public const string COL_ADPTR_AMT_REALIZED				   = TEMP_COL_PREFIX +  "Amt Realized";
		public const string COL_ADPTR_PURCHASE_PRICE				= TEMP_COL_PREFIX +  "Purchase Price";
		public const string COL_ADPTR_PAID_POINTS					= TEMP_COL_PREFIX +  "Paid Points";
		public const string COL_ADPTR_DEPRECIATION				  = TEMP_COL_PREFIX +  "Depreciation";
		public const string COL_ADPTR_DECREASE_TO_BASIS			 = TEMP_COL_PREFIX +  "Decrease To Basis";
		/// <summary>
		/// Total Decreases, Tentative Basis, Total Increases To Basis, Adjusted Basis, Total Basis,
		/// Estimated Gain Loss and Alt WH Calc Amt are also computed columns with no COL_1023R_
		/// heading. In this group, only Depreciation, Decrease To Basis, Cost Additions Improve,
		/// Other Increases To Basis and Passive Activity Losses have source headings.
		/// </summary>
		public const string COL_ADPTR_TOTAL_DECREASES			   = TEMP_COL_PREFIX +  "Total Decreases";
		public const string COL_ADPTR_TENTATIVE_BASIS				= TEMP_COL_PREFIX +  "Tentative Basis";
		public const string COL_ADPTR_COST_ADDITIONS_IMPROVE		= TEMP_COL_PREFIX +  "Cost Additions Improve";
		public const string COL_ADPTR_OTHER_INCREASES_TO_BASIS	   = TEMP_COL_PREFIX +  "Other Increases To Basis";
		public const string COL_ADPTR_TOTAL_INCREASES_TO_BASIS	   = TEMP_COL_PREFIX +  "Total Increases To Basis";
		public const string COL_ADPTR_ADJUSTED_BASIS				= TEMP_COL_PREFIX +  "Adjusted Basis";
		public const string COL_ADPTR_PASSIVE_ACTIVITY_LOSSES		= TEMP_COL_PREFIX +  "Passive Activity Losses";
		public const string COL_ADPTR_TOTAL_BASIS				   = TEMP_COL_PREFIX +  "Total Basis";
		public const string COL_ADPTR_ESTIMATED_GAIN_LOSS			= TEMP_COL_PREFIX +  "Estimated Gain Loss";
		public const string COL_ADPTR_ALT_WH_CALC_AMT				= TEMP_COL_PREFIX +  "Alt WH Calc Amt";
		#endregion

		#region Constants

		/// <summary>
		/// As public const values these are copied into every assembly that uses them when it is
		/// built. Changing 67 or 132 here does not reach callers that are already built until they
		/// are rebuilt, and the same holds for every public column name above.
		/// </summary>
		public const int MAX_SWIFT593COM_COLUMNS = 67;
		public const int MAX_ADAPTED_SWIFT593COM_COLUMNS = 132;
	
		#endregion

		#region Data Members

		/// <summary>
		/// Holds the rows as they came from the uploaded file. It has no initializer, so it is null
		/// until the class assigns it.
		/// </summary>
		private System.Data.DataTable				_OriginalDataTable;

		/// <summary>
		/// A second table, also null until assigned, so the adapted rows with their prefixed names
		/// and computed columns are held apart from the original rows rather than written over
		/// them.
		/// </summary>
		private System.Data.DataTable				_AdaptedDataTable;

		#endregion
	}
}
