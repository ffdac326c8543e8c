/*
 * Keeps a static product table with one row per ProductType, each at that type's integer position,
 * giving each edition its project file type and title. The static constructor fills and checks the
 * table, then makes the file lookup table load. GetProduct works out the edition from the loaded
 * project's target counts. CheckSimEnvironment uses it to refuse an action with a warning when no
 * edition applies, and the remaining getters read the table by product or by project file type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

namespace DevTool
{
    class LookupProductsInfo
    {
        public class OneProduct
        {
            private readonly ProductType _productType;
            private readonly UniversalFileType _projectFileType;
            private readonly string _title;
            public ProductType Type { get { return _productType; } }
            public UniversalFileType ProjectFileType { get { return _projectFileType; } }
            public string Title { get { return _title; } }

            public OneProduct(ProductType productType, UniversalFileType projectFileType, string title)
            {
                _productType = productType;
                _projectFileType = projectFileType;
                _title = title;
            }
        }

        /// <summary>
        /// Position n holds the product whose ProductType value is n; every getter that indexes by
        /// product depends on this.
        /// </summary>
        static private List<OneProduct> _products;
        

        static LookupProductsInfo()
        {
            _products = new List<OneProduct>();

            // Row order must follow the ProductType values, starting with Invalid___ at 0.
            _products.Add(new OneProduct(ProductType.Invalid___, UniversalFileType.Invalid, "INVALID TITLE"));
            _products.Add(new OneProduct(ProductType.ETpuIde___, UniversalFileType.ProjectETpu, "eTPU2+ DevTool IDE"));
            _products.Add(new OneProduct(ProductType.Cpu32Ide__, UniversalFileType.ProjectCpu32, "CPU32 DevTool IDE"));
            _products.Add(new OneProduct(ProductType.Mc33816Ide, UniversalFileType.ProjectMc33816, "MC33816 DevTool IDE"));
            _products.Add(new OneProduct(ProductType.GtmIde____, UniversalFileType.ProjectGtm, "GTM DevTool IDE"));
            _products.Add(new OneProduct(ProductType.FullSysIde, UniversalFileType.ProjectFullSys, "eTPU2+, MC33816 Full System DevTool IDE"));

            // Sanity check
            int i = 0;
            foreach (ProductType p in Enum.GetValues(typeof(ProductType))) // for all enumerated ProductTypes
            {
                // i takes each value in turn, and since Enum.GetValues returns them sorted, it
                // ends at the largest value, which must be the last row.
                i = (int)p;
                if (_products[i].Type != p)
                    Gasket.FatalBug("Missing entry from table 'Lookup::<>_products:  " + p.ToString());
            }
            // With the six rows here, the loop must end at 5; a seventh row would leave i one
            // short of Count - 1 and stop here.
            if (i != _products.Count - 1)
                Gasket.FatalBug("Extra entries in table 'Lookup::<>_products");


            LookupFileInfo.GetLastProductType(); // Just to un-lazy load this at program start-up before a crash could occur.
        }

        public static ProductType GetProduct() // Determine product from MtdtBuild file using some features of the ProjectFile
        {
            int eTpuCount, cpu32Count, mc33816Count, gtmCount, eTpuCpu32Mc33816Count;

            ProjectFile.GetTargetTypeCount(out eTpuCount,
                          out cpu32Count,
                          out mc33816Count,
                          out gtmCount,
                          out eTpuCpu32Mc33816Count);

            ProductType product = ProductType.Invalid___;
            // When eTpuCpu32Mc33816Count is exactly 1, the first nonzero count picks a
            // single-target edition, tried in the order MC33816, eTPU, CPU32, then GTM. If none of
            // those is nonzero, it falls through to FullSysIde. Any larger count also gives
            // FullSysIde and zero gives Invalid___, so only a negative count reaches the Bug call.
            // Example: eTpuCount 1, mc33816Count 1 and eTpuCpu32Mc33816Count 2 give FullSysIde.
            if (mc33816Count > 0 && eTpuCpu32Mc33816Count == 1)
                product = ProductType.Mc33816Ide;
            else if (eTpuCount > 0 && eTpuCpu32Mc33816Count == 1)
                product = ProductType.ETpuIde___;
            else if (cpu32Count > 0 && eTpuCpu32Mc33816Count == 1)
                product = ProductType.Cpu32Ide__;
            else if (gtmCount > 0 && eTpuCpu32Mc33816Count == 1)
                product = ProductType.GtmIde____;
            else if (eTpuCpu32Mc33816Count > 0)
                product = ProductType.FullSysIde;
            else if (eTpuCpu32Mc33816Count == 0)
                product = ProductType.Invalid___;
            else
                Gasket.Bug("Unknown target type encountered when calculating product");

            return product;
        }


        /// <summary>
        /// Returns the first row whose project file type matches, or Invalid___ when none does; for
        /// example, ProjectGtm gives GtmIde____.
        /// </summary>
        public static ProductType GetProductTypeFromProjectFileType(UniversalFileType fileType)
        {
            ProductType  product = ProductType.Invalid___;
            foreach (OneProduct p in _products)
                if (p.ProjectFileType == fileType)
                {
                    product = p.Type;
                    break;
                }
            return product;
        }


        /// <summary>
        /// Works out the product afresh from the project on every call. On Invalid___ it warns with
        /// purposeStr placed in the text, so "run" reads "Unable to run because ...", and returns
        /// FAIL.
        /// </summary>
        public static PASSFAIL CheckSimEnvironment(string purposeStr)
        {
            PASSFAIL pass = PASSFAIL.PASS;
            if (GetProduct() == ProductType.Invalid___)
            {
                pass = PASSFAIL.FAIL;
                Gasket.Warning("Unable to " + purposeStr + " because the simulation environment has not been properly configured.  This is usually caused by an improperly loaded 'Mtdt Build' file.");
            }
            return pass;
        }


        /// <summary>
        /// Indexes by the product's value, relying on the order check in the constructor.
        /// </summary>
        public static string ProjectTitle(ProductType productType)
        {
            return _products[(int)productType].Title;
        }

        public static UniversalFileType ProjectFileType(ProductType productType)
        {
            return _products[(int)productType].ProjectFileType;
        }

        /// <summary>
        /// Takes the product's project file type and passes it to LookupFileInfo.PrimarySuffix to
        /// get its suffix.
        /// </summary>
        public static string ProjectFileExtension(ProductType type)
        {
            return LookupFileInfo.PrimarySuffix(_products[(int)type].ProjectFileType);
        }

    }

}
