using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    /// <summary>
    /// This class contains a type-safe enumeration of <see cref="PaymentType.Values"/>
    /// </summary>
	public class PaymentType: ATranslatableEnum
	{
        /// <summary>
        /// The type-safe enumeration used internally by the constructors.
        /// </summary>
        public enum Values
        {
            /// <summary>
            /// Boot
            /// </summary>
            [Description("Boot")]
            Boot = 1,
            /// <summary>
            /// Exchange
            /// </summary>
            [Description("Exchange")]
            Exchange,
            /// <summary>
            /// Installment
            /// </summary>
            [Description("Installment")]
            Installment,
            /// <summary>
            /// Net Gain
            /// </summary>
            [Description("NetGain")]
            NetGain,
            /// <summary>
            /// Sale
            /// </summary>
            [Description("Sale")]
            Sale,
            /// <summary>
            /// Cash Poor
            /// </summary>
            [Description("Cash Poor")]
            CashPoor,
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentType"/> class with the specified <see cref="string"/> value
        /// </summary>
        /// <param name="name">The <see cref="string"/> to set the <see cref="PaymentType"/> to.</param>
        public PaymentType( string name ):base( typeof( Values ), name )
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentType"/> class with the specified <see cref="Values"/> value
        /// </summary>
        /// <param name="value">The <see cref="Values"/> value to set the <see cref="PaymentType"/> object to.</param>
        public PaymentType( Values value ):base( value )
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentType"/> class with null value
        /// </summary>
        public PaymentType():base( typeof ( Values ), null )
        {
        }
    }
}
