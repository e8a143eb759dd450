/*
 * Holds the option values of a metadata import dialog as a bindable object: each public property
 * wraps one private field, and its setter stores a new value and raises PropertyChanged only when
 * that value differs from the stored one. Data-bound controls and other listeners learn of every
 * real change through OnPropertyChanged, and assigning the same value again raises nothing. No
 * property reads or adjusts another, so any combination of flags can be set, including several
 * casing options at once.
 */
using System.ComponentModel;

namespace BimlFlexExcel.Dialogs
{
	public class ImportMetadataOptionsViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// All option fields in this group start at false or 0, so a fresh instance has every
		/// import choice switched off until a caller or binding sets it.
		/// </summary>
		private bool _importExcludeViews = false;
		private bool _importCamelCase = false;
		private bool _importPascalCase = false;
		private bool _importProperCase = false;
		private bool _importProper_Case = false;
		private bool _importToUpper = false;
		private bool _importToLower = false;
		private bool _importCreateIntegrationKey = false;
		private bool _importUniqueForIntegrationKey = false;
		private int _importPadToNearest = 0;
		private bool _importRetainExisting = false;
		private bool _importRetainDatatype = false;
		private bool _importRetainOrdinal = false;
		private bool _importRetainForeignKeys = false;

		/// <summary>
		/// These fields have no initializer, so the strings start as null, the int as 0 and the
		/// bools as false; code that reads the string properties before they are set must handle
		/// null.
		/// </summary>
		private string _integrationKeyConcatenator;
		private string _integrationKeySuffix;
		private string _integrationKeyPrefix;
		private string _importKeysEndWith;
		private int _padToNearest;
		private bool _importAddRecordSource;
		private bool _importIntegrationKeyReferences;

		public bool ImportExcludeViews
		{
			get
			{
				return _importExcludeViews;
			}
			set
			{
				// Comparing before assigning keeps a repeated assignment, such as a binding
				// writing back the value it just read, from raising a second notification.
				if (_importExcludeViews != value)
				{
					_importExcludeViews = value;
					OnPropertyChanged(nameof(ImportExcludeViews));
				}
			}
		}

		/// <summary>
		/// The casing flags are independent booleans: setting one does not clear the others, so any
		/// rule that allows only one casing choice must be enforced where the values are read.
		/// </summary>
		public bool ImportCamelCase
		{
			get
			{
				return _importCamelCase;
			}
			set
			{
				if (_importCamelCase != value)
				{
					_importCamelCase = value;
					OnPropertyChanged(nameof(ImportCamelCase));
				}
			}
		}

		public bool ImportPascalCase
		{
			get
			{
				return _importPascalCase;
			}
			set
			{
				if (_importPascalCase != value)
				{
					_importPascalCase = value;
					OnPropertyChanged(nameof(ImportPascalCase));

				}
			}
		}
		public bool ImportProperCase
		{
			get
			{
				return _importProperCase;
			}
			set
			{
				if (_importProperCase != value)
				{
					_importProperCase = value;
					OnPropertyChanged(nameof(ImportProperCase));

				}
			}
		}
		public bool ImportProper_Case
		{
			get
			{
				return _importProper_Case;
			}
			set
			{
				if (_importProper_Case != value)
				{
					_importProper_Case = value;
					OnPropertyChanged(nameof(ImportProper_Case));

				}
			}
		}
		public bool ImportToUpper
		{
			get
			{
				return _importToUpper;
			}
			set
			{
				if (_importToUpper != value)
				{
					_importToUpper = value;
					OnPropertyChanged(nameof(ImportToUpper));

				}
			}
		}
		public bool ImportToLower
		{
			get
			{
				return _importToLower;
			}
			set
			{
				if (_importToLower != value)
				{
					_importToLower = value;
					OnPropertyChanged(nameof(ImportToLower));

				}
			}
		}

		public bool ImportCreateIntegrationKey
		{
			get
			{
				return _importCreateIntegrationKey;
			}
			set
			{
				if (_importCreateIntegrationKey != value)
				{
					_importCreateIntegrationKey = value;
					OnPropertyChanged(nameof(ImportCreateIntegrationKey));

				}
			}
		}

		public bool ImportUniqueForIntegrationKey
		{
			get
			{
				return _importUniqueForIntegrationKey;
			}
			set
			{
				if (_importUniqueForIntegrationKey != value)
				{
					_importUniqueForIntegrationKey = value;
					OnPropertyChanged(nameof(ImportUniqueForIntegrationKey));

				}
			}
		}

		/// <summary>
		/// ImportPadToNearest and PadToNearest have separate backing fields and raise separate
		/// change names, so setting one leaves the other and its listeners untouched.
		/// </summary>
		public int ImportPadToNearest
		{
			get
			{
				return _importPadToNearest;
			}
			set
			{
				if (_importPadToNearest != value)
				{
					_importPadToNearest = value;
					OnPropertyChanged(nameof(ImportPadToNearest));

				}
			}
		}
		public bool ImportRetainExisting
		{
			get
			{
				return _importRetainExisting;
			}
			set
			{
				if (_importRetainExisting != value)
				{
					_importRetainExisting = value;
					OnPropertyChanged(nameof(ImportRetainExisting));
				}
			}
		}

		public bool ImportRetainDatatype
		{
			get
			{
				return _importRetainDatatype;
			}
			set
			{
				if (_importRetainDatatype != value)
				{
					_importRetainDatatype = value;
					OnPropertyChanged(nameof(ImportRetainDatatype));
				}
			}
		}

		public bool ImportRetainOrdinal
		{
			get
			{
				return _importRetainOrdinal;
			}
			set
			{
				if (_importRetainOrdinal != value)
				{
					_importRetainOrdinal = value;
					OnPropertyChanged(nameof(ImportRetainOrdinal));
				}
			}
		}
		public bool ImportRetainForeignKeys
		{
			get
			{
				return _importRetainForeignKeys;
			}
			set
			{
				if (_importRetainForeignKeys != value)
				{
					_importRetainForeignKeys = value;
					OnPropertyChanged(nameof(ImportRetainForeignKeys));
				}
			}
		}

		public string IntegrationKeyConcatenator
		{
			get
			{
				return _integrationKeyConcatenator;
			}
			set
			{
				// String != compares contents rather than references, so assigning an equal string
				// built elsewhere raises no event, while going from null to an empty string counts
				// as a change.
				if (_integrationKeyConcatenator != value)
				{
					_integrationKeyConcatenator = value;
					OnPropertyChanged(nameof(IntegrationKeyConcatenator));
				}
			}
		}

		public string IntegrationKeySuffix
		{
			get
			{
				return _integrationKeySuffix;
			}
			set
			{
				if (_integrationKeySuffix != value)
				{
					_integrationKeySuffix = value;
					OnPropertyChanged(nameof(IntegrationKeySuffix));

				}
			}
		}
		public string IntegrationKeyPrefix
		{
			get
			{
				return _integrationKeyPrefix;
			}
			set
			{
				if (_integrationKeyPrefix != value)
				{
					_integrationKeyPrefix = value;
					OnPropertyChanged(nameof(IntegrationKeyPrefix));
				}
			}
		}

		public string ImportKeysEndWith
		{
			get
			{
				return _importKeysEndWith;
			}
			set
			{
				if (_importKeysEndWith != value)
				{
					_importKeysEndWith = value;
					OnPropertyChanged(nameof(ImportKeysEndWith));
				}
			}
		}


		public int PadToNearest
		{
			get
			{
				return _padToNearest;
			}
			set
			{
				if (_padToNearest != value)
				{
					_padToNearest = value;
					OnPropertyChanged(nameof(PadToNearest));
				}
			}
		}

		public bool ImportAddRecordSource
		{
			get
			{
				return _importAddRecordSource;
			}
			set
			{
				if (_importAddRecordSource != value)
				{
					_importAddRecordSource = value;
					OnPropertyChanged(nameof(ImportAddRecordSource));

				}
			}
		}

		public bool ImportIntegrationKeyReferences
		{
			get
			{
				return _importIntegrationKeyReferences;
			}
			set
			{
				if (_importIntegrationKeyReferences != value)
				{
					_importIntegrationKeyReferences = value;
					OnPropertyChanged(nameof(ImportIntegrationKeyReferences));
				}
			}
		}
		/// <summary>
		/// Subscribers receive only the name of the changed property and must read the new value
		/// through its getter.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Only this class can invoke the field-like event, so an override that skips the base call
		/// stops every notification for the derived type.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The null-conditional call reads the delegate once, so with no subscribers nothing
			// happens, and a handler removed on another thread between the check and the call
			// cannot cause a null reference.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
