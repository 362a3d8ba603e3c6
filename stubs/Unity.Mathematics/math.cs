// Stand-in for Unity.Mathematics: the scripts import the namespace and use nothing from it.
namespace Unity.Mathematics { public static class math { } }
