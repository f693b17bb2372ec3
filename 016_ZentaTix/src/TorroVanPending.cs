// Until TorroVan (002) is in the build: ConstValues' "using TorroVan;" needs the namespace to exist. Goes when TorroVan lands.
namespace TorroVan
{
}
