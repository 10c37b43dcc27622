/*
 * Blurs a Unity texture in place with a separable Gaussian. filter rebuilds the 1D kernel from the
 * current radius and sigma, packs each Color32 into an ARGB int, and runs blur twice. Each blur
 * pass smooths along rows and writes its result transposed, so the second call, with width and
 * height swapped, blurs the original columns and transposes the data back. Alpha is copied from
 * the centre pixel and is never blurred.
 */
using UnityEngine;

public class HVGaussianFilter{
	private float[] gaussianKeneral;
	private int radius=2;
	private float sigma=10f;
	public HVGaussianFilter(){

	}

	public void setSigma(float sigma){
		this.sigma=sigma;
	}

	public void setRadius(int size){
		this.radius=size;
	}

	/// <summary>
	/// Builds the outer product of the 1D kernel. It assumes filter has already built a kernel of
	/// at least five entries, as the default radius 2 gives.
	/// </summary>
	public float[,] getHVGaussianKeneral(){
		float[,] second=new float[5,5];
		for (int i=0;i<5;i++){
			for (int j=0;j<5;j++){
				second[i,j] = gaussianKeneral [i] * gaussianKeneral [j];

			}
		}
		return second;
	}

	public Texture2D filter(Texture2D src){
		generateGaussianKeneral(this.radius,sigma);
		int imghalfwidthsum = src.width;
		int imghalfheightsum = src.height;
		int[] oldsrc=new int[imghalfwidthsum*imghalfheightsum];
		int[] newsrc=new int[imghalfwidthsum*imghalfheightsum];
		Color32[] pixels = src.GetPixels32 ();
		for (int i = 0; i < oldsrc.Length; i++) {
			// a<<24 makes the int negative when alpha is 128 or more; the & 0xff during unpacking
			// masks that sign extension off again.
			oldsrc [i] = (pixels [i].a << 24);
			oldsrc [i] += (pixels [i].r << 16);
			oldsrc [i] += (pixels [i].g << 8);
			oldsrc [i] +=  pixels [i].b;
		}
		blur (oldsrc, newsrc, imghalfwidthsum,imghalfheightsum);

		blur (newsrc, oldsrc, imghalfheightsum,imghalfwidthsum);

		for (int i = 0; i < oldsrc.Length; i++) {
			pixels [i].a= (byte)(((oldsrc [i] >> 24)) & 0xff);
			pixels [i].r= (byte)(((oldsrc [i] >> 16)) & 0xff);
			pixels [i].g= (byte)(((oldsrc [i] >> 8)) & 0xff);
			pixels [i].b = (byte)((oldsrc [i]) & 0xff);
		}
		src.SetPixels32 (pixels);
		src.Apply ();

		return src;

	}

	private void blur( int[] inPixels, int[] outPixels, int width,  int height )
	{
		int index = 0;
		int middleindex = 0, changeblock = 0;
		float tr = 0f, tg = 0f, tb = 0f;
		float s = 0.0f;
		float ss = 0.0f;
		float sss = 0.0f;
		for (int y = 0; y < height; y++) {
			int ta = 0, tnr = 0, tng = 0, tnb = 0;
			middleindex = y;
			for (int x = 0; x < width; x++) {
				tr = 0.0f;
				tg = 0.0f;
				tb = 0.0f;
				for (int row = -radius; row <= radius; row++) {
					index = x + row;
					if (index < 0 || index >= width) {
						// Taps past either end of the row reuse the edge pixel.
						index = index < 0 ? 0 : width - 1;
					}
					changeblock = (y * width) + index;
					ta = (inPixels [changeblock] >> 24) & 0xff;
					tnr = (inPixels [changeblock] >> 16) & 0xff;
					tng = (inPixels [changeblock] >> 8) & 0xff;
					tnb = inPixels [changeblock] & 0xff;
					s = (float)tnr;
					ss = (float)tng;
					sss = (float)tnb;
					tr += s * gaussianKeneral [row + radius];
					tg += ss * gaussianKeneral [row + radius];
					tb += sss * gaussianKeneral [row + radius];
				}
				ta = (inPixels [(y * width) + x] >> 24) & 0xff;
				outPixels [middleindex] = (ta << 24) | (clamp (tr) << 16) | (clamp (tg) << 8) | clamp (tb);
				// Output is written transposed, so input pixel (x,y) lands at x*height+y.
				middleindex += height;
			}
		}
	}
	public static int clamp( float x ) {
		// Negative sums become 0, and fractions are truncated rather than rounded.
		return x < 0 ? 0 : (x > 255 ? 255 : (int)x);
	}
	private float[] generateGaussianKeneral( int n, float sigma) {

		float sigma22 = 2*sigma*sigma;
		float sigmaPi2 = 2*Mathf.PI;
		float sqrtSigmaPi2 = (float)System.Math.Sqrt(sigmaPi2)*sigma;
		int size = 2*n+1;
		int m = 0;
		gaussianKeneral=new float[size];
		float total =0f;
		for( int i = -n; i <= n ; i++ ) {
			float distance = i*i;
			gaussianKeneral[m] = (float)(System.Math.Exp(-(distance)/sigma22)) / sqrtSigmaPi2;
			total += gaussianKeneral[m];
			m++;

		}
		for (int i = 0; i < gaussianKeneral.Length; i++) {
			// Normalising makes the weights sum to 1, so the sqrt(2π)σ divisor cancels out. With
			// radius 2 and sigma 10 the weights are about 0.198, 0.201, 0.202, 0.201, 0.198, which
			// is close to a box blur.
			gaussianKeneral [i] = gaussianKeneral [i] / total;
		}
		return gaussianKeneral;
	}
}
