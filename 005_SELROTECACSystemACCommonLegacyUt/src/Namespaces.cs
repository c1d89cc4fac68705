// Namespaces that the code imports without using a type from them.
namespace Microsoft.Win32.Security
{
}
