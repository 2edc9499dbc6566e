// Stand-in for Unme.Common, the helper library that ships with NModbus, which no registry here
// serves. The dialog imports the namespace and calls nothing in it, so it holds no members.
namespace Unme.Common
{
}
