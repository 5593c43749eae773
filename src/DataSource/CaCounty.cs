/*
 * Lists the California counties for a property parcel, used by ICaForm593B.ParcelCounty, plus a
 * Blank entry for no county. The class can be built from a name string, from a Values member, or
 * with no argument; the last form passes the Values type and a null name to the translatable-enum
 * base. Each Description holds the display form with spaces, while member names drop them.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class CaCounty : ATranslatableEnum
    {
        public CaCounty(string name)
            : base(typeof(Values), name)
        {
        }

        /// <summary>
        /// The base constructor takes the member as a System.Enum and learns the enum type from
        /// the value.
        /// </summary>
        public CaCounty(Values value) : base(value){        }

        /// <summary>
        /// Lets the object be created before a county is known; it passes null where the string
        /// constructor passes a name.
        /// </summary>
        public CaCounty()
            : base(typeof(Values), null)
        {
        }

        /// <summary>
        /// Blank is fixed at 0 and the counties follow with implicit numbers in alphabetical order,
        /// from Alameda at 1 to Yuba at 58.
        /// </summary>
        public enum Values
        {
            /// <summary>
            /// Blank is default(Values), so an unset field of this enum type reads as Blank rather
            /// than as a county.
            /// </summary>
            [Description("")]
            Blank = 0,
            [Description("Alameda")]
            Alameda,
            [Description("Alpine")]
            Alpine,
            [Description("Amador")]
            Amador,
            [Description("Butte")]
            Butte,
            [Description("Calaveras")]
            Calaveras,
            [Description("Colusa")]
            Colusa,

            /// <summary>
            /// Member names cannot hold spaces, so two-word counties are written joined, as in
            /// ContraCosta, and the spaced form appears only in the Description.
            /// </summary>
            [Description("Contra Costa")] 
            ContraCosta,

            [Description("Del Norte")] 
            DelNorte,

            [Description("El Dorado")] 
            ElDorado,
            
            [Description("Fresno")]
            Fresno,
            [Description("Glenn")]
            Glenn,
            [Description("Humboldt")]
            Humboldt,
            [Description("Imperial")]
            Imperial,
            [Description("Inyo")]
            Inyo,
            [Description("Kern")]
            Kern,
            [Description("Kings")]
            Kings,
            [Description("Lake")]
            Lake,
            [Description("Lassen")]
            Lassen,
            [Description("Los Angeles")]
            LosAngeles,
            [Description("Madera")]
            Madera,
            [Description("Marin")]
            Marin,
            [Description("Mariposa")]
            Mariposa,
            [Description("Mendocino")]
            Mendocino,
            [Description("Merced")]
            Merced,
            [Description("Modoc")]
            Modoc,
            [Description("Mono")]
            Mono,
            [Description("Monterey")]
            Monterey,
            [Description("Napa")]
            Napa,
            /// <summary>
            /// Nevada here is the county, with value 29; it is unrelated to AccountUsState.NV.
            /// </summary>
            [Description("Nevada")]
            Nevada,
            [Description("Orange")]
            Orange,
            [Description("Placer")]
            Placer,
            [Description("Plumas")]
            Plumas,
            [Description("Riverside")]
            Riverside,
            [Description("Sacramento")]
            Sacramento,
            [Description("San Benito")]
            SanBenito,
            [Description("San Bernardino")]
            SanBernardino,
            [Description("San Diego")]
            SanDiego,
            [Description("San Francisco")]
            SanFrancisco,
            [Description("San Joaquin")]
            SanJoaquin,
            [Description("San Luis Obispo")]
            SanLuisObispo,
            [Description("San Mateo")]
            SanMateo,
            [Description("Santa Barbara")]
            SantaBarbara,
            [Description("Santa Clara")]
            SantaClara,
            [Description("Santa Cruz")]
            SantaCruz,
            [Description("Shasta")]
            Shasta,
            [Description("Sierra")]
            Sierra,
            [Description("Siskiyou")]
            Siskiyou,
            [Description("Solano")]
            Solano,
            [Description("Sonoma")]
            Sonoma,
            [Description("Stanislaus")]
            Stanislaus,
            [Description("Sutter")]
            Sutter,
            [Description("Tehama")]
            Tehama,
            [Description("Trinity")]
            Trinity,
            [Description("Tulare")]
            Tulare,
            [Description("Tuolumne")]
            Tuolumne,
            [Description("Ventura")]
            Ventura,
            [Description("Yolo")]
            Yolo,
            [Description("Yuba")]
            Yuba
        }
    }
}
