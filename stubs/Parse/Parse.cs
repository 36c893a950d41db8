// Stand-in for the Parse backend SDK: Configuration only names its namespace, so it is empty.
namespace Parse
{
}
