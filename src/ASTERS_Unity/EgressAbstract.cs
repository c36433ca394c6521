/*
 * Supplies Cantor pairing, turning a pair into one integer key: (2, 3) gives 18.
 */
namespace ASTERS_Unity {
abstract public class EgressAbstract
{
    public int cantorPairing(int a, int b){
    return (int)(0.5*(a+b)* (a+b+1) + b);
  }
}
}
