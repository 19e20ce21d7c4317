using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace VELVORA.Core.Data.CodiaDmsService
{
    /// <remarks/>
    [GeneratedCode("System.Xml", "4.8.3752.0")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [Serializable]
    [XmlType(Namespace = "http://codia.de/")]
    public partial class DocumentInfo : INotifyPropertyChanged
    {
        private string docTypeLongField;

        private string docTypeShortField;

        private string docNumberField;

        private string varNumberField;

        private string docText1Field;

        private string docText2Field;

        private string docText3Field;

        private string docText4Field;

        private string originalFileNameField;

        private string docExtensionField;

        private string docStatusField;

        private string docEditorField;

        private string ownerField;

        private string lastAlterationNumberField;

        private string lastAlterationTimeStampField;

        private string alterationNumberReleasedField;

        private string captionField;

        private string webReleasedField;

        private string dependentDocumentsField;

        private string dependentDocumentsInPublicField;

        private string docTypeTypeField;

        private string encodingField;

        private string docSizeBytesField;

        private string dependentDocumentsBytesField;

        private string dependentDocumentsInPublicBytesField;

        private string relevanceField;

        private string originField;

        private string docEditorLongField;

        private string timeStampOfImportField;

        private string creationProgramField;

        private string creationProgramVersionField;

        private string creatorField;

        private string plantField;

        private string departmentField;

        private string responsibleField;

        private string docIDField;

        private bool isErrorField;

        private string errorMessageField;

        /// <remarks/>
        [XmlElement(Order = 0)]
        public string DocTypeLong
        {
            get
            {
                return docTypeLongField;
            }
            set
            {
                if (string.Equals(docTypeLongField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docTypeLongField = value;
                RaisePropertyChanged("DocTypeLong");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 1)]
        public string DocTypeShort
        {
            get
            {
                return docTypeShortField;
            }
            set
            {
                if (string.Equals(docTypeShortField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docTypeShortField = value;
                RaisePropertyChanged("DocTypeShort");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 2)]
        public string DocNumber
        {
            get
            {
                return docNumberField;
            }
            set
            {
                if (string.Equals(docNumberField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docNumberField = value;
                RaisePropertyChanged("DocNumber");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 3)]
        public string VarNumber
        {
            get
            {
                return varNumberField;
            }
            set
            {
                if (string.Equals(varNumberField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                varNumberField = value;
                RaisePropertyChanged("VarNumber");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 4)]
        public string DocText1
        {
            get
            {
                return docText1Field;
            }
            set
            {
                if (string.Equals(docText1Field, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docText1Field = value;
                RaisePropertyChanged("DocText1");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 5)]
        public string DocText2
        {
            get
            {
                return docText2Field;
            }
            set
            {
                if (string.Equals(docText2Field, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docText2Field = value;
                RaisePropertyChanged("DocText2");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 6)]
        public string DocText3
        {
            get
            {
                return docText3Field;
            }
            set
            {
                if (string.Equals(docText3Field, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docText3Field = value;
                RaisePropertyChanged("DocText3");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 7)]
        public string DocText4
        {
            get
            {
                return docText4Field;
            }
            set
            {
                if (string.Equals(docText4Field, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docText4Field = value;
                RaisePropertyChanged("DocText4");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 8)]
        public string OriginalFileName
        {
            get
            {
                return originalFileNameField;
            }
            set
            {
                if (string.Equals(originalFileNameField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                originalFileNameField = value;
                RaisePropertyChanged("OriginalFileName");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 9)]
        public string DocExtension
        {
            get
            {
                return docExtensionField;
            }
            set
            {
                if (string.Equals(docExtensionField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docExtensionField = value;
                RaisePropertyChanged("DocExtension");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 10)]
        public string DocStatus
        {
            get
            {
                return docStatusField;
            }
            set
            {
                if (string.Equals(docStatusField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docStatusField = value;
                RaisePropertyChanged("DocStatus");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 11)]
        public string DocEditor
        {
            get
            {
                return docEditorField;
            }
            set
            {
                if (string.Equals(docEditorField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docEditorField = value;
                RaisePropertyChanged("DocEditor");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 12)]
        public string Owner
        {
            get
            {
                return ownerField;
            }
            set
            {
                if (string.Equals(ownerField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                ownerField = value;
                RaisePropertyChanged("Owner");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 13)]
        public string LastAlterationNumber
        {
            get
            {
                return lastAlterationNumberField;
            }
            set
            {
                if (string.Equals(lastAlterationNumberField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                lastAlterationNumberField = value;
                RaisePropertyChanged("LastAlterationNumber");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 14)]
        public string LastAlterationTimeStamp
        {
            get
            {
                return lastAlterationTimeStampField;
            }
            set
            {
                if (string.Equals(lastAlterationTimeStampField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                lastAlterationTimeStampField = value;
                RaisePropertyChanged("LastAlterationTimeStamp");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 15)]
        public string AlterationNumberReleased
        {
            get
            {
                return alterationNumberReleasedField;
            }
            set
            {
                if (string.Equals(alterationNumberReleasedField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                alterationNumberReleasedField = value;
                RaisePropertyChanged("AlterationNumberReleased");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 16)]
        public string Caption
        {
            get
            {
                return captionField;
            }
            set
            {
                if (string.Equals(captionField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                captionField = value;
                RaisePropertyChanged("Caption");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 17)]
        public string WebReleased
        {
            get
            {
                return webReleasedField;
            }
            set
            {
                if (string.Equals(webReleasedField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                webReleasedField = value;
                RaisePropertyChanged("WebReleased");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 18)]
        public string DependentDocuments
        {
            get
            {
                return dependentDocumentsField;
            }
            set
            {
                if (string.Equals(dependentDocumentsField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                dependentDocumentsField = value;
                RaisePropertyChanged("DependentDocuments");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 19)]
        public string DependentDocumentsInPublic
        {
            get
            {
                return dependentDocumentsInPublicField;
            }
            set
            {
                if (string.Equals(dependentDocumentsInPublicField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                dependentDocumentsInPublicField = value;
                RaisePropertyChanged("DependentDocumentsInPublic");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 20)]
        public string DocTypeType
        {
            get
            {
                return docTypeTypeField;
            }
            set
            {
                if (string.Equals(docTypeTypeField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docTypeTypeField = value;
                RaisePropertyChanged("DocTypeType");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 21)]
        public string Encoding
        {
            get
            {
                return encodingField;
            }
            set
            {
                if (string.Equals(encodingField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                encodingField = value;
                RaisePropertyChanged("Encoding");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 22)]
        public string DocSizeBytes
        {
            get
            {
                return docSizeBytesField;
            }
            set
            {
                if (string.Equals(docSizeBytesField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docSizeBytesField = value;
                RaisePropertyChanged("DocSizeBytes");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 23)]
        public string DependentDocumentsBytes
        {
            get
            {
                return dependentDocumentsBytesField;
            }
            set
            {
                if (string.Equals(dependentDocumentsBytesField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                dependentDocumentsBytesField = value;
                RaisePropertyChanged("DependentDocumentsBytes");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 24)]
        public string DependentDocumentsInPublicBytes
        {
            get
            {
                return dependentDocumentsInPublicBytesField;
            }
            set
            {
                if (string.Equals(dependentDocumentsInPublicBytesField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                dependentDocumentsInPublicBytesField = value;
                RaisePropertyChanged("DependentDocumentsInPublicBytes");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 25)]
        public string Relevance
        {
            get
            {
                return relevanceField;
            }
            set
            {
                if (string.Equals(relevanceField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                relevanceField = value;
                RaisePropertyChanged("Relevance");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 26)]
        public string Origin
        {
            get
            {
                return originField;
            }
            set
            {
                if (string.Equals(originField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                originField = value;
                RaisePropertyChanged("Origin");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 27)]
        public string DocEditorLong
        {
            get
            {
                return docEditorLongField;
            }
            set
            {
                if (string.Equals(docEditorLongField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docEditorLongField = value;
                RaisePropertyChanged("DocEditorLong");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 28)]
        public string TimeStampOfImport
        {
            get
            {
                return timeStampOfImportField;
            }
            set
            {
                if (string.Equals(timeStampOfImportField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                timeStampOfImportField = value;
                RaisePropertyChanged("TimeStampOfImport");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 29)]
        public string CreationProgram
        {
            get
            {
                return creationProgramField;
            }
            set
            {
                if (string.Equals(creationProgramField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                creationProgramField = value;
                RaisePropertyChanged("CreationProgram");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 30)]
        public string CreationProgramVersion
        {
            get
            {
                return creationProgramVersionField;
            }
            set
            {
                if (string.Equals(creationProgramVersionField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                creationProgramVersionField = value;
                RaisePropertyChanged("CreationProgramVersion");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 31)]
        public string Creator
        {
            get
            {
                return creatorField;
            }
            set
            {
                if (string.Equals(creatorField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                creatorField = value;
                RaisePropertyChanged("Creator");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 32)]
        public string Plant
        {
            get
            {
                return plantField;
            }
            set
            {
                if (string.Equals(plantField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                plantField = value;
                RaisePropertyChanged("Plant");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 33)]
        public string Department
        {
            get
            {
                return departmentField;
            }
            set
            {
                if (string.Equals(departmentField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                departmentField = value;
                RaisePropertyChanged("Department");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 34)]
        public string Responsible
        {
            get
            {
                return responsibleField;
            }
            set
            {
                if (string.Equals(responsibleField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                responsibleField = value;
                RaisePropertyChanged("Responsible");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 35)]
        public string DocID
        {
            get
            {
                return docIDField;
            }
            set
            {
                if (string.Equals(docIDField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                docIDField = value;
                RaisePropertyChanged("DocID");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 36)]
        public bool IsError
        {
            get
            {
                return isErrorField;
            }
            set
            {
                if (isErrorField == value)
                {
                    return;
                }
                isErrorField = value;
                RaisePropertyChanged("IsError");
            }
        }

        /// <remarks/>
        [XmlElement(Order = 37)]
        public string ErrorMessage
        {
            get
            {
                return errorMessageField;
            }
            set
            {
                if (string.Equals(errorMessageField, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                errorMessageField = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
