// Namespaces that the controls import without using a type from them.
namespace SELROTEC.ACLibrary.ComponentModel
{
}

namespace SELROTEC.ACLibrary.Windows.Utils
{
}
