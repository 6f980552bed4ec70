using System.Runtime.Serialization;
using System.Windows;

// The controls' default styles are in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

// The stored forms keep their default contract namespaces. Naming them here lets the JSON serializer
// find them without reading the assembly's attributes, which include ThemeInfo from
// PresentationFramework, an assembly Mono does not have.
[module: ContractNamespace("http://schemas.datacontract.org/2004/07/MarkupToPDF.Serialize.S_Control", ClrNamespace = "MarkupToPDF.Serialize.S_Control")]
[module: ContractNamespace("http://schemas.datacontract.org/2004/07/MarkupToPDF.Controls.Common", ClrNamespace = "MarkupToPDF.Controls.Common")]
[module: ContractNamespace("http://schemas.datacontract.org/2004/07/MarkupToPDF.Controls.Text", ClrNamespace = "MarkupToPDF.Controls.Text")]
