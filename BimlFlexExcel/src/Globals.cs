using System.Collections.Generic;
using System.Windows.Threading;

using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;

using BimlFlexExcel.MetadataModel;
using BimlFlexExcel.Models;

using Ixvatro.Languages.Biml.Metadata;

using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;


namespace BimlFlexExcel
{
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
    internal sealed partial class Globals
    {
        internal static ICollection<MetadataWorksheet> MetadataWorksheets => _metadataWorksheets ??= [];

        private static HashSet<MetadataWorksheet> _metadataWorksheets;

        #region DataRangeSheets

        public static Dispatcher Dispatcher { get; set; }


        internal static MetadataWorksheet Connections
        {
            get => _Connections;

            set
            {
                if (_Connections == null)
                {
                    _Connections = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Batches
        {
            get => _Batches;

            set
            {
                if (_Batches == null)
                {
                    _Batches = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Projects
        {
            get => _Projects;

            set
            {
                if (_Projects == null)
                {
                    _Projects = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Objects
        {
            get => _Objects;

            set
            {
                if (_Objects == null)
                {
                    _Objects = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Columns
        {
            get => _Columns;

            set
            {
                if (_Columns == null)
                {
                    _Columns = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Parameters
        {
            get => _Parameters;

            set
            {
                if (_Parameters == null)
                {
                    _Parameters = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Attributes
        {
            get => _Attributes;

            set
            {
                if (_Attributes == null)
                {
                    _Attributes = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet DataTypeMappings
        {
            get => _DataTypeMappings;

            set
            {
                if (_DataTypeMappings == null)
                {
                    _DataTypeMappings = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet DataMatchingRules
        {
            get => _DataMatchingRules;

            set
            {
                if (_DataMatchingRules == null)
                {
                    _DataMatchingRules = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet TestCases
        {
            get => _TestCases;

            set
            {
                if (_TestCases == null)
                {
                    _TestCases = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Configurations
        {
            get => _Configurations;

            set
            {
                if (_Configurations == null)
                {
                    _Configurations = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Settings
        {
            get => _Settings;

            set
            {
                if (_Settings == null)
                {
                    _Settings = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet Versions
        {
            get => _Versions;

            set
            {
                if (_Versions == null)
                {
                    _Versions = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet BusinessModels
        {
            get => _BusinessModels;

            set
            {
                if (_BusinessModels == null)
                {
                    _BusinessModels = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet BusinessEntities
        {
            get => _BusinessEntities;

            set
            {
                if (_BusinessEntities == null)
                {
                    _BusinessEntities = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet BusinessAttributes
        {
            get => _BusinessAttributes;

            set
            {
                if (_BusinessAttributes == null)
                {
                    _BusinessAttributes = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet BusinessModelEntities
        {
            get => _BusinessModelEntities;

            set
            {
                if (_BusinessModelEntities == null)
                {
                    _BusinessModelEntities = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet BusinessRelationships
        {
            get => _BusinessRelationships;

            set
            {
                if (_BusinessRelationships == null)
                {
                    _BusinessRelationships = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet BusinessEntityTypes
        {
            get => _BusinessEntityTypes;

            set
            {
                if (_BusinessEntityTypes == null)
                {
                    _BusinessEntityTypes = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static MetadataWorksheet BusinessSubjects
        {
            get => _BusinessSubjects;

            set
            {
                if (_BusinessSubjects == null)
                {
                    _BusinessSubjects = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }


        internal static Worksheet __BimlFlex_Utility
        {
            get => ___BimlFlex_Utility;

            set
            {
                if (___BimlFlex_Utility == null)
                {
                    ___BimlFlex_Utility = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static GettingStarted GettingStarted
        {
            get => _GettingStarted;

            set
            {
                if (_GettingStarted == null)
                {
                    _GettingStarted = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        #endregion

        #region Objects

        private Globals()
        {
        }


        internal static ThisWorkbook ThisWorkbook
        {
            get => _ThisWorkbook;

            set
            {
                if (_ThisWorkbook == null)
                {
                    _ThisWorkbook = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }


        internal static Factory Factory
        {
            get => _factory;

            set
            {
                if (_factory == null)
                {
                    _factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }


        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if (_ThisRibbonCollection == null)
                {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }

                return _ThisRibbonCollection;
            }
        }

        private static MetadataWorksheet _Connections;

        private static MetadataWorksheet _Batches;

        private static MetadataWorksheet _Projects;

        private static MetadataWorksheet _Objects;

        private static MetadataWorksheet _Columns;

        private static MetadataWorksheet _Parameters;

        private static MetadataWorksheet _Attributes;

        private static MetadataWorksheet _DataTypeMappings;

        private static MetadataWorksheet _DataMatchingRules;

        private static MetadataWorksheet _TestCases;

        private static MetadataWorksheet _Configurations;

        private static MetadataWorksheet _Settings;

        private static MetadataWorksheet _Versions;

        private static MetadataWorksheet _BusinessModels;

        private static MetadataWorksheet _BusinessEntities;

        private static MetadataWorksheet _BusinessAttributes;

        private static MetadataWorksheet _BusinessModelEntities;

        private static MetadataWorksheet _BusinessRelationships;

        private static MetadataWorksheet _BusinessEntityTypes;

        private static MetadataWorksheet _BusinessSubjects;

        private static Worksheet ___BimlFlex_Utility;


        private static Factory _factory;


        private static ThisRibbonCollection _ThisRibbonCollection;

        #endregion
    }
}
