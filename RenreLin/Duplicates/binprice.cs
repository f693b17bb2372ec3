/*
 * Prices an option on a recombining binomial tree that allows exercise at every node. Run passes
 * the argument array to binprice, which reads spot, strike, rate, time, step, volatility and a
 * call/put flag, plus an optional continuous yield and matched arrays of discrete dividends and
 * their ex-dividend step indices. It builds the asset price tree from powers of the up and down
 * factors and adjusts it for discrete dividends. It then fills the option tree backwards from the
 * payoffs in the final column, and returns both trees in a Hashtable under PR and OPT.
 */
using System; using System.Collections.Generic; using System.Text; using System.Collections; namespace RenreLin.Matlab.MatlabDepot { public class BINPRICE:IAlgorithm { /** @brief 函数算法接口入口*/public System.Collections.Hashtable Run(object[]param){return binprice(param);}/** @brief 函数算法具体实现*/private System.Collections.Hashtable binprice(System.Object[]param){
if(param.Length<7){throw new Exception("finance:binprice:missingInputs','Missing one of SO, X, R, T, DT, SIG, and FLAG.");}
double spot=System.Convert.ToDouble(param[0]);double strike=System.Convert.ToDouble(param[1]);double rate=System.Convert.ToDouble(param[2]);double time=System.Convert.ToDouble(param[3]);double increment=System.Convert.ToDouble(param[4]);double vol=System.Convert.ToDouble(param[5]);double flag=System.Convert.ToDouble(param[6]);
double divYield=param.Length<8?0:System.Convert.ToDouble(param[7]);
double[]div=(param.Length>8&&param[8]!=null)?param[8]as System.Double[]:new double[1];
double[]exDiv=(param.Length>9&&param[9]!=null)?param[9]as System.Double[]:new double[1];
if(flag!=0&&flag!=1){throw new Exception("finance:binprice:invalidFlag','FLAG must be 1 for call option or 0 put option.");}
if(divYield!=0&&div[0]!=0){throw new Exception("finance:binprice:invalidDivExDiv','DIV and EXDIV must be zero for non-zero dividend rate, Q.");}
// The step count is rounded and the step recomputed so the levels cover time exactly; for time 1
// and step 0.3, nLevels is 3, the step becomes 1/3 and the tree has 4 nodes per side.
double nLevels=Math.Round(time/increment);increment=time/nLevels;double nodes=nLevels+1;
if(exDiv[0]>nLevels){throw new Exception("finance:binprice:invalidDivPayment','Dividend payments may not occur after instrument maturity.");}
// Down is the reciprocal of up, so the tree recombines; prob is the risk-neutral chance of an up
// move, using growth net of the dividend yield.
double up=Math.Exp(vol*Math.Sqrt(increment));double down=1/up;double growth=Math.Exp((rate-divYield)*increment);double prob=(growth-down)/(up-down);
double upStart=-Math.Round(nLevels*0.5,MidpointRounding.ToEven);double downStart=Math.Round(time/increment)%2;
List<double>downSteps=new List<double>();for(double k=downStart;k<=nLevels+downStart;k++){downSteps.Add(k);}
List<double>upSteps=new List<double>();for(double k=upStart;k<=nLevels+upStart;k++){upSteps.Add(k);}
double[,]downGrid=new double[downSteps.Count,upSteps.Count];double[,]upGrid=new double[upSteps.Count,downSteps.Count];
for(int r=0;r<upSteps.Count;r++){for(int col=0;col<downSteps.Count;col++){downGrid[r,col]=downSteps[col];upGrid[r,col]=upSteps[r];}}
// The present value of the discrete dividends is taken off the spot here; it is added back further
// down at nodes before each ex-dividend step.
double divPv=0;for(int g=0;g<div.Length&&g<exDiv.Length;g++){divPv+=div[g]*Math.Exp(-exDiv[g]*increment*rate);}
spot-=divPv;
double[,]priceTree=MatrixOperations.PointOperate(new double[,]{{up}},upGrid,MatrixOperator.Pow);
priceTree=MatrixOperations.PointOperate(new double[,]{{spot}},priceTree,MatrixOperator.Mul);
double[,]downPow=MatrixOperations.PointOperate(downGrid,upGrid,MatrixOperator.Sub);
downPow=MatrixOperations.PointOperate(new double[,]{{down}},downPow,MatrixOperator.Pow);
priceTree=MatrixOperations.triu(MatrixOperations.fliplr(MatrixOperations.flipud(MatrixOperations.PointOperate(priceTree,downPow,MatrixOperator.Mul))),Direction.LeftBottom);
if(div[0]!=0){
if(div.Length!=exDiv.Length){throw new Exception("finance:binprice:mismatchDivExDiv','Number of dividend and ex-dividend entries must be equal");}
double[,]divTree=MatrixOperations.Zeros((int)nodes);
for(int g=0;g<exDiv.Length;g++){
// For each dividend, columns 0 to exDiv-1 get its amount discounted over the steps left until
// ex-dividend, so an exDiv of 2 fills columns 0 and 1.
List<double>values=new List<double>();for(int k=0;exDiv[g]-k>0;k++){values.Add(div[g]*Math.Exp(-(exDiv[g]-k)*increment*rate));}
double[,]layer=MatrixOperations.Zeros((int)nodes);for(int r=0;r<nodes;r++){for(int k=0;k<values.Count;k++){layer[r,k]=values[k];}}
divTree=MatrixOperations.PointOperate(divTree,layer,MatrixOperator.Add);}
// Only nonzero nodes are adjusted, so the zero part of the triangular tree stays zero.
for(int r=0;r<priceTree.GetLength(0);r++){for(int col=0;col<priceTree.GetLength(1);col++){if(priceTree[r,col]!=0){priceTree[r,col]+=divTree[r,col];}}}}
foreach(double v in priceTree){if(v<0){throw new Exception("finance:binprice:invalidDivPayment");}}
double[,]optionTree=MatrixOperations.Zeros(priceTree);
double sign=flag==1?1:-1;int last=priceTree.GetLength(0)-1;
// Terminal payoff is max(sign*(S-K), 0), with sign 1 for a call and -1 for a put.
for(int r=0;r<priceTree.GetLength(1);r++){double payoff=sign*(priceTree[r,last]-strike);optionTree[r,last]=payoff<0?0:payoff;}
// Each node in column level-1 takes the larger of immediate exercise and the discounted expected
// value of rows k and k+1 in column level.
for(int level=(int)nLevels;level>0;level--){for(int k=0;k<level;k++){double future=(prob*optionTree[k,level]+(1-prob)*optionTree[k+1,level])*Math.Exp(-rate*increment);double exercise=sign*(priceTree[k,level-1]-strike);optionTree[k,level-1]=exercise>future?exercise:future;}}
return new System.Collections.Hashtable {{"PR",priceTree},{"OPT",optionTree}}; }}
}
