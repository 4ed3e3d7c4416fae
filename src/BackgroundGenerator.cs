/*
 * Builds a fractal value-noise map once, at construction, and turns regions of it into color
 * arrays. GeneratePerlinNoiseMap fills valuemap and stores its largest total in max. getColor
 * divides by max to index the transfer colors and sets alpha by threshold. generateTexture runs
 * getColor over a rectangle of the map, which the constructor has already filled.
 */
using Microsoft.Xna;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System;


namespace Simple2dscrolling
{
    class BackgroundGenerator
    {
        private int width, height;
        int seed;
        int octaves;
        float persistance;
        float zoom;
        float[,] valuemap;
        Color[] transferfunction;
        float max;
        int tf_size;

        public BackgroundGenerator(int w, int h, int s, float pers, int octav, Texture2D tf , float z)
        {
            width = w;
            height = h;
            seed = s;
            persistance = pers;
            octaves = octav;
            // Reads tf.Width colors from the texture; getColor uses them as its lookup table.
            transferfunction = new Color[tf.Width];
            tf.GetData<Color>(transferfunction);
            tf_size = tf.Width;
            valuemap = new float[width,height];
            zoom = z;
            GeneratePerlinNoiseMap();
        }

        ~BackgroundGenerator()
        {
            System.Console.WriteLine("Background destructor called");
        }

        //simple pseudorandom number/noise generation
        public static float Noise(int i)
        {
            // Hashes an integer to a float in (0, 1]. The masked product lies in 0..2^31-1,
            // dividing by 2^30 gives 0..2, and 2 minus that, halved, lands in (0, 1].
            i = (i << 13) ^ i;
            return (2f - ((i * (i * i * 15731 + 789221) + 1376312589) & int.MaxValue) / 1073741824f) * 0.5f;
        }

        public void GeneratePerlinNoiseMap()
        {
            max = float.MinValue;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {

                    int sampleX1, sampleY1;

                    float x2, y2;

                    float amplitude, frequency;

                    float fractX, fractY;

                    float v1, v2, v3, v4;

                    float i1, i2;

                    float total;



                    // Maps the pixel into 0..zoom lattice cells; e.g. zoom 4, width 800 and x 200
                    // give x2 = 1.
                    x2 = zoom*x/width;

                    y2 = zoom*y/height;

                    total = 0;

                    // Each octave doubles the frequency and scales amplitude by persistance^z, so
                    // later octaves add finer detail, weaker when persistance is below 1.
                    for (int z = 0; z < octaves; z++)
                    {
                        // Calculate frequency

                        frequency = (float)System.Math.Pow(2, z);

                        // Calculate amplitude

                        amplitude = (float)System.Math.Pow(persistance, z);


                        // Calculate new positions

                        float x1 = x2 * frequency;

                        float y1 = y2 * frequency;

                        // Calculate sample positions

                        sampleX1 = (int)x1;

                        sampleY1 = (int)y1;


                        // Calculate fractional part

                        fractX = x1 - sampleX1;

                        fractY = y1 - sampleY1;


                        // Generate noise values

                        v1 = Noise(sampleX1 + sampleY1 * 57 + seed);

                        // Corners are hashed as x + y*57 + seed, so changing the seed moves every
                        // cell to other noise values.
                        v2 = Noise(sampleX1 + 1 + sampleY1 * 57 + seed);

                        v3 = Noise(sampleX1 + (sampleY1 + 1) * 57 + seed);

                        v4 = Noise(sampleX1 + 1 + (sampleY1 + 1) * 57 + seed);




                        // Interpolate values

                        i1 = MathHelper.SmoothStep(v1, v2, fractX);

                        i2 = MathHelper.SmoothStep(v3, v4, fractX);




                        // Add to total based on amplotide

                        total += MathHelper.SmoothStep(i1, i2, fractY) * amplitude;
                    }


                    if (total > max) max = total;

                    valuemap[x, y] = total;
                }
        }

        private Color getColor(float v)
        {
            int i = (int)(v / max * tf_size);
            // SmoothStep with amount 1 returns its second argument, so this is entry i+1, clamped
            // to the table; e.g. v/max 0.5 with 256 entries gives i 128 and entry 129.
            Color return_color = new Color(Vector4.SmoothStep(transferfunction[MathHelper.Clamp(i, 0, tf_size - 1)].ToVector4(), 
                                                              transferfunction[MathHelper.Clamp(i+1, 0, tf_size - 1)].ToVector4(),1));

            // Values above half of max are opaque, a band just above 0.47 is opaque black, and the
            // rest is transparent.
            if (v / max > 0.5)
            {
                return_color.A = 255;
            }
            else if (v / max > 0.47)
            {
                return_color = new Color(new Vector4(Vector3.Zero, 1.0f));
            }
            else return_color.A = 0;
            return return_color;
        }

        public Color[] generateTexture(int x, int w, int y, int h)
        {
            Color[] return_data = new Color[w*h];
            for (int m = x; m < x + w; m++)
            {
                for (int n = y; n < y + h; n++)
                {
                    // Output is row-major with stride w; the region must fit inside the map.
                    return_data[(m - x) + (n - y) * w]  = getColor(valuemap[m, n]);
                }
            }

            return return_data;
        }
    }
}
