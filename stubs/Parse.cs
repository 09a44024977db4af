// Stand-in for the Parse SDK (outside code): PurchasesManager names its namespace and calls nothing.
namespace Parse
{
}
