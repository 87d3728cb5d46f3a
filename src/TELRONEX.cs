// The namespace NekocanItemDialog and NewFlowerDialog import; nothing they call lies in it.
namespace TELRONEX
{
}
