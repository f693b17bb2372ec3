namespace LorreNor
{
}
