/*
 * Defines the taxpayer identifier kinds as numbered values, each with a Description text, and
 * wraps them in a translatable enum that can be built from either a name or a value.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource.External
{
	public class IdType : ATranslatableEnum
	{
		public enum Values
		{
			[Description("SSN")]
			SSN = 1,

			[Description("CaCorp")]
			CaCorp = 2,
			
			[Description("FEIN")]
			FEIN = 3,
			
			[Description("TPID")]
			TPID = 4,
			
			[Description("Unknown")]
			Unknown = 5,
			
			[Description("None")]
			None = 6,
	
			[Description("ITIN")]
			ITIN = 7, //Individual Tax Identification Number
	
			[Description("SOSL")]
			SOSL = 8 //State of Californai Secretary of State License
		}

		public IdType( string name ) : base(typeof(Values), name )
		{
		}

		public IdType( Values value ) : base(value)
		{
		}
	}
}
