// Namespaces that the controls import without using a type from them.
namespace SELROTEC.ACLibrary.Utility.Log
{
}

namespace SELROTEC.ACLibrary.Windows.Forms.Design
{
}

namespace SELROTEC.ACLibrary.Windows.Forms.Internals
{
}
