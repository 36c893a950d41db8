/// <summary>
/// Examples that come with BxLib; SPGameManager names the namespace.
/// </summary>
namespace BxLibExamples
{
}
