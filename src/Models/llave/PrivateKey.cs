using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace FirmaDigital.Models.llave
{
    /// <summary>
    /// Loads an encrypted private key file into BouncyCastle RSA CRT parameters. It tries
    /// BouncyCastle first, then falls back to parsing the file by hand. Rsa is set only on the
    /// fallback path.
    /// </summary>
    class PrivateKey
    {

        protected ICipherParameters parameters;
        private RSACryptoServiceProvider rsa;


        public PrivateKey(String archivoKey, String password)
        {
            byte[] llave = getFileBytes(archivoKey);
            try
            {

                
                // A wrong password on this path surfaces as InvalidCipherTextException and gets
                // the message ending in '*'. Every other exception goes to the manual decoder.
                AsymmetricKeyParameter dks = PrivateKeyFactory.DecryptKey(password.ToCharArray(), llave);
                StringWriter sub = new StringWriter();
                // Writing the key to PEM and reading it back yields a key pair. If the key is not
                // RSA CRT, the cast fails and the fallback runs.
                PemWriter privatePemWriter = new PemWriter(sub);
                privatePemWriter.WriteObject(dks);
                sub.Close();
                using (TextReader sr = new StringReader(sub.ToString()))
                {
                    PemReader pm = new PemReader(sr);
                    AsymmetricCipherKeyPair key = (AsymmetricCipherKeyPair)pm.ReadObject();
                    RSAParameters rsaParameters = DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)key.Private);
                    // BigInteger(1, bytes) treats the bytes as an unsigned magnitude, so a modulus
                    // with its top bit set stays positive.
                    parameters = new RsaPrivateCrtKeyParameters(
                            new BigInteger(1, rsaParameters.Modulus),
                            new BigInteger(1, rsaParameters.Exponent),
                            new BigInteger(1, rsaParameters.D ),
                            new BigInteger(1, rsaParameters.P),
                            new BigInteger(1, rsaParameters.Q),
                            new BigInteger(1, rsaParameters.DP),
                            new BigInteger(1, rsaParameters.DQ),
                            new BigInteger(1, rsaParameters.InverseQ) );
                }
            }
            catch (Org.BouncyCastle.Crypto.InvalidCipherTextException ex)
            {
                throw new Org.BouncyCastle.Security.KeyException("La contraseña de la llave privada no es correcta.*", ex);
            }
            catch (Exception exbgv)
            {
                // This call sits outside the inner try, so a KeyException from the decoder
                // propagates unchanged. If the decoder returns null, ExportParameters throws and
                // the last catch joins both error messages.
                rsa = decodificarPrivateKey(llave, password);
                try
                {
                    
                    // true exports the private parts. If the provider refuses, the
                    // CryptographicException maps to the data-error message.
                    RSAParameters rsaParameters = rsa.ExportParameters(true);
                    parameters = new RsaPrivateCrtKeyParameters(
                            new BigInteger(1, rsaParameters.Modulus),
                            new BigInteger(1, rsaParameters.Exponent),
                            new BigInteger(1, rsaParameters.D),
                            new BigInteger(1, rsaParameters.P),
                            new BigInteger(1, rsaParameters.Q),
                            new BigInteger(1, rsaParameters.DP),
                            new BigInteger(1, rsaParameters.DQ),
                            new BigInteger(1, rsaParameters.InverseQ));
                }
                catch (CryptographicException cex) {
                    throw new Org.BouncyCastle.Security.KeyException("Error al obtener los datos de la llave privada.", cex);
                }
                catch (GeneralSecurityException ce) {
                    throw new Org.BouncyCastle.Security.KeyException("La contraseña de la llave privada no es correcta.", ce);
                }
                catch (Exception cd) {
                   throw new Org.BouncyCastle.Security.KeyException(cd.Message+" ("+exbgv.Message+")", cd);

                }
            }

        }
        private byte[] getFileBytes(String f){
            
            // The existence check runs first. The FileNotFoundException catch covers the file
            // vanishing between the check and the open.
            if (!File.Exists(f))
                throw new Org.BouncyCastle.Security.KeyException("La ubicación del archivo de la llave privada es incorrecta.");
            try
            {
                Stream stmKeyBits = new FileStream(f, FileMode.Open, FileAccess.Read);
                // The length is cast to int, so the whole file is read into one array with a
                // single Read call.
                int iArrayLength = (int)stmKeyBits.Length;
                byte[] llaveBits = new byte[iArrayLength];
                stmKeyBits.Seek(0, SeekOrigin.Begin);
                stmKeyBits.Read(llaveBits, 0, iArrayLength);
                stmKeyBits.Close();
                return llaveBits;
            }
            catch (FileNotFoundException e)
            {
                throw new Org.BouncyCastle.Security.KeyException("La ubicación del archivo de la llave privada es incorrecta.", e);
            }
        }
        /// <summary>
        /// Walks the DER bytes of an encrypted key, expecting the named PBES2, PKCS#12 3DES and
        /// DES-EDE3-CBC identifiers. It returns null on the first mismatch. A read past the end
        /// throws, and the catch wraps it as KeyException.
        /// </summary>
        private RSACryptoServiceProvider decodificarPrivateKey(byte[] keyblob, string pass)
        {
            byte[] OIDdesEde3CBC = { 0x06, 0x08, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x03, 0x07 };
            byte[] OIDpkcs12pbeWithSHAAnd3KeyTripleDESCBC = { 0x06, 0x09, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 0x01, 0x05, 0x0c };
            byte[] OIDEncryptionAlgorithmIDPBES2 = { 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x05, 0x0D };
            byte[] encryptAlgoOID = new byte[10];
            byte[] oidbyte = new byte[11];

            // --------- Set up stream to decode the asn.1 encoded RSA private key ------
            MemoryStream mem1 = new MemoryStream(keyblob);
            BinaryReader binr = new BinaryReader(mem1);    //wrap Memory Stream with BinaryReader for easy reading
            byte bytetmp = 0;
            ushort twobytetmp = 0;
            try
            {
               
                // ReadUInt16 is little-endian, so 0x8130 matches file bytes 30 81 and 0x8230
                // matches 30 82. The 1 or 2 length bytes that follow are skipped.
                twobytetmp = binr.ReadUInt16();    //read two bytes
                if (twobytetmp == 0x8130) binr.ReadByte();	//advance 1 byte
                else if (twobytetmp == 0x8230) binr.ReadInt16();	//advance 2 bytes
                else return null;


                // Unlike the first header, a non-matching pair here is consumed without returning
                // null.
                twobytetmp = binr.ReadUInt16();
                if (twobytetmp == 0x8130) //leio dois bytes
                    binr.ReadByte(); //avanço um byuet
                else if (twobytetmp == 0x8230)
                    binr.ReadInt16(); //avanço dois bytes

                //Cuarto Nivel ---------------

                oidbyte = binr.ReadBytes(11);
                // The 11 bytes include the tag and length bytes, which is why the comparison
                // arrays are 11 long, or 10 for DES-EDE3-CBC.
                if (!CompareBytearrays(oidbyte, OIDEncryptionAlgorithmIDPBES2))
                    return null;

                twobytetmp = binr.ReadUInt16();
                if (twobytetmp == 0x8130) //leio dois bytes
                    binr.ReadByte(); //avanço um byuet
                else if (twobytetmp == 0x8230)
                    binr.ReadInt16(); //avanço dois bytes


                twobytetmp = binr.ReadUInt16();
                if (twobytetmp == 0x8130) //leio dois bytes
                    binr.ReadByte(); //avanço um byuet
                else if (twobytetmp == 0x8230)
                    binr.ReadInt16(); //avanço dois bytes

                //====================
                oidbyte = binr.ReadBytes(11);
                if (!CompareBytearrays(oidbyte, OIDpkcs12pbeWithSHAAnd3KeyTripleDESCBC))
                    return null;

                twobytetmp = binr.ReadUInt16();
                if (twobytetmp == 0x8130) //leio dois bytes
                    binr.ReadByte(); //avanço un byuet
                else if (twobytetmp == 0x8230)
                    binr.ReadInt16(); //avanço dois bytes

                bytetmp = binr.ReadByte();


                if (bytetmp != 0x04) //octet
                    return null;

                // The salt length is a single byte, so at most 255 salt bytes are read.
                int saltsize = binr.ReadByte(); //Tamaño del salt
                byte[] salt = binr.ReadBytes(saltsize);  //salt

                bytetmp = binr.ReadByte();
                //Verificar Integer
                if (bytetmp != 0x02)
                    return null; //integer

                int iterations = 0;                  //Detectar si el tamaño de la iteracion son 2 bytes
                int icount = binr.ReadByte();
                // Operands are evaluated left to right, so the first byte is the high one. Bytes
                // 08 00 give 2048 iterations.
                if (icount == 1) //1 Bytes
                    iterations = binr.ReadByte();
                else if (icount == 2) //2 Bytes
                    iterations = 256 * binr.ReadByte() + binr.ReadByte(); //Doble Byte
                else
                    return null;

                twobytetmp = binr.ReadUInt16();
                if (twobytetmp == 0x8130)
                    binr.ReadByte(); //Quitar este primer byte
                else if (twobytetmp == 0x8230)
                    binr.ReadInt16();

                encryptAlgoOID = binr.ReadBytes(10);

                if (!CompareBytearrays(encryptAlgoOID, OIDdesEde3CBC))
                    return null;
                //iv
                bytetmp = binr.ReadByte();
                if (bytetmp != 0x04)
                    return null;

                int ivSize = binr.ReadByte(); //IV Size
                byte[] iv = binr.ReadBytes(ivSize);


                bytetmp = binr.ReadByte();
                if (bytetmp != 0x04)
                    return null;

                // 0x81 and 0x82 mean 1 or 2 length bytes follow. Bytes 82 04 D0 give 1232. Any
                // other value is the length itself.
                bytetmp = binr.ReadByte();
                int dataSize;
                if (bytetmp == 0x81) // 1 byte
                    dataSize = binr.ReadByte();
                else if (bytetmp == 0x82) // Dos Bytes
                    dataSize = 256 * binr.ReadByte() + binr.ReadByte();
                else
                    dataSize = bytetmp;

                byte[] data = binr.ReadBytes(dataSize);  //leer Datos

                // The password goes into a SecureString because DecryptPBDK2 takes one.
                SecureString secpsw = new SecureString();
                foreach (char c in pass)
                    secpsw.AppendChar(c);

                //-----------------------
             

                byte[] decryptedBytes = DecryptPBDK2(data, salt, iv, secpsw, iterations);
                if (decryptedBytes == null)
                    return null;

                RSACryptoServiceProvider rsa = DecodePrivateKeyInfo(decryptedBytes);
                return rsa;
            }
            catch (Exception ex)
            {
                throw new Org.BouncyCastle.Security.KeyException(ex.Message, ex);
            }
            finally { 
                binr.Close();
            }
        }

        /// <summary>
        /// Checks the version and the 15-byte algorithm sequence of a PKCS#8 structure, then hands
        /// the octet-string contents to DecodeRSAPrivateKey.
        /// </summary>
        private static RSACryptoServiceProvider DecodePrivateKeyInfo(byte[] pkcs8)
        {
            byte[] seqOID = { 0x30, 0x0D, 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01, 0x05, 0x00 };
            byte[] seq = new byte[15];
            
            MemoryStream mem = new MemoryStream(pkcs8); //Construyendo stream, para decodificar el RSA Key privado
            int lenStream = (int)mem.Length;
            BinaryReader binr = new BinaryReader(mem);    

            byte bytetmp = 0;
            ushort twobytetmp = 0;
            try
            {
               
                twobytetmp = binr.ReadUInt16();	//read two bytes
                if (twobytetmp == 0x8130) binr.ReadByte();	//advance 1 byte
                else if (twobytetmp == 0x8230) binr.ReadInt16();	//advance 2 bytes
                else return null;

                bytetmp = binr.ReadByte();	//read next bytes, which is bag version
                if (bytetmp != 0x02) return null;

                twobytetmp = binr.ReadUInt16();
                // Little-endian read: 0x0001 matches file bytes 01 00.
                if (twobytetmp != 0x0001) return null; // 1 bye

                seq = binr.ReadBytes(15);		//read the Sequence OID
                if (!CompareBytearrays(seq, seqOID)) //Verificar que el OID es el correcto
                    return null;

                bytetmp = binr.ReadByte();	
                if (bytetmp != 0x04)	//expect Octet string
                    return null;

                // The declared length is skipped, not used. Everything left in the stream is
                // passed on.
                bytetmp = binr.ReadByte();		//read next byte, which is the private key 	
                if (bytetmp == 0x81) //1 byte
                    binr.ReadByte();
                else if (bytetmp == 0x82) //2 bytes
                    binr.ReadUInt16();
                //Moverse a dos bytes 
                byte[] rs = binr.ReadBytes((int)(lenStream - mem.Position));	//The remainder
                RSACryptoServiceProvider dato = DecodeRSAPrivateKey(rs); //Decodificar los datos de la llave privada
                
                return dato;
            }
            catch (Exception ex)
            {
                throw new Org.BouncyCastle.Security.KeyException(ex.Message, ex);
            }
            finally
            {

                binr.Close();
            }

        }

        /// <summary>
        /// Integers are read in a fixed order: modulus, E, D, P, Q, DP, DQ, IQ. Reordering the
        /// reads assigns bytes to the wrong RSAParameters field.
        /// </summary>
        private static RSACryptoServiceProvider DecodeRSAPrivateKey(byte[] privkey)
        {
            byte[] MODULUS, E, D, P, Q, DP, DQ, IQ;

            MemoryStream mem = new MemoryStream(privkey);
            BinaryReader binr = new BinaryReader(mem); 
            byte bytetmp = 0;
            ushort twobytetmp = 0;
            int elems = 0;
            try
            {

                twobytetmp = binr.ReadUInt16();	//read two bytes
                if (twobytetmp == 0x8130) binr.ReadByte();	
                else if (twobytetmp == 0x8230) binr.ReadInt16();	
                else return null;

                twobytetmp = binr.ReadUInt16();
                // 0x0102 matches file bytes 02 01, and the next byte must be 00.
                if (twobytetmp != 0x0102) return null; //Version Tipo Integer

                bytetmp = binr.ReadByte();
                if (bytetmp != 0x00) return null; //Version completa

                //Llave publica
                elems = GetIntegerSize(binr);
                MODULUS = binr.ReadBytes(elems);

                elems = GetIntegerSize(binr);
                E = binr.ReadBytes(elems);

                elems = GetIntegerSize(binr);
                D = binr.ReadBytes(elems);

                elems = GetIntegerSize(binr);
                P = binr.ReadBytes(elems);

                elems = GetIntegerSize(binr);
                Q = binr.ReadBytes(elems);

                elems = GetIntegerSize(binr);
                DP = binr.ReadBytes(elems);

                elems = GetIntegerSize(binr);
                DQ = binr.ReadBytes(elems);

                elems = GetIntegerSize(binr);
                IQ = binr.ReadBytes(elems);

                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
              
                RSAParameters rsaParams = new RSAParameters();
                rsaParams.Modulus = MODULUS;
                rsaParams.Exponent = E;
                // ImportParameters wants D as long as the modulus and the CRT values half as long;
                // GetIntegerSize drops every leading zero byte, so these get theirs back.
                rsaParams.D = RellenarCeros(D, MODULUS.Length);
                rsaParams.P = RellenarCeros(P, (MODULUS.Length + 1) / 2);
                rsaParams.Q = RellenarCeros(Q, (MODULUS.Length + 1) / 2);
                rsaParams.DP = RellenarCeros(DP, (MODULUS.Length + 1) / 2);
                rsaParams.DQ = RellenarCeros(DQ, (MODULUS.Length + 1) / 2);
                rsaParams.InverseQ = RellenarCeros(IQ, (MODULUS.Length + 1) / 2);
                rsa.ImportParameters(rsaParams);
                return rsa;
            }
            catch (Exception ex) {
                throw new Org.BouncyCastle.Security.KeyException(ex.Message, ex);
            }
            finally
            {
                binr.Close();
            }
        }

        /// <summary>
        /// Left-pads a big-endian value with zero bytes up to tamano; a longer one is kept as is.
        /// </summary>
        private static byte[] RellenarCeros(byte[] valor, int tamano)
        {
            if (valor.Length >= tamano)
                return valor;
            byte[] relleno = new byte[tamano];
            Buffer.BlockCopy(valor, 0, relleno, tamano - valor.Length, valor.Length);
            return relleno;
        }

        /// <summary>
        /// Returns false on a length mismatch before indexing b. A null argument throws.
        /// </summary>
        private static bool CompareBytearrays(byte[] a, byte[] b)
        {
            if (a.Length != b.Length)
                return false;
            int i = 0;
            foreach (byte c in a)
            {
                if (c != b[i])
                    return false;
                i++;
            }
            return true;
        }

        /// <summary>
        /// Derives a 24-byte 3DES key from the password, salt and iterations, then decrypts edata
        /// with the given IV.
        /// </summary>
        private static byte[] DecryptPBDK2(byte[] edata, byte[] salt, byte[] IV, SecureString secpswd, int iterations)
        {
            CryptoStream cryptstream = null;
            //Pasando el password a Unmanage
            IntPtr unmanagedPswd = IntPtr.Zero;
            byte[] psbytes = new byte[secpswd.Length]; //pasar a bytes conforme a la longitud
            // The ANSI conversion maps characters outside the code page to substitutes before
            // derivation. The buffer is sized one byte per character.
            unmanagedPswd = Marshal.SecureStringToGlobalAllocAnsi(secpswd);
            Marshal.Copy(unmanagedPswd, psbytes, 0, psbytes.Length); 
            Marshal.ZeroFreeGlobalAllocAnsi(unmanagedPswd);
            //---------
            try
            {
                Rfc2898DeriveBytes pk = new Rfc2898DeriveBytes(psbytes, salt, iterations); //Derivando la llave del certificado con el password
                //Iniciando el proceso de desencriptación
                TripleDES des3 = TripleDES.Create();
                des3.Key = pk.GetBytes(24);
                des3.IV = IV;
                MemoryStream ms = new MemoryStream(); //Creando un Stream de memoria para obtener la informacion descifrada y valida para el Array de retorno
                cryptstream = new CryptoStream(ms, des3.CreateDecryptor(), CryptoStreamMode.Write);
                cryptstream.Write(edata, 0, edata.Length);
                cryptstream.Flush();
                // Close writes the final block and checks padding, so it must run before ToArray.
                // A bad padding check, the usual sign of a wrong password, becomes the password
                // message.
                cryptstream.Close();
                byte[] arrayDatos = ms.ToArray();
                return arrayDatos;
            }
            catch (CryptographicException ex)
            {
                throw new Org.BouncyCastle.Security.KeyException("La contraseña de la llave privada no es correcta.", ex);
            }
            catch (GeneralSecurityException cre)
            {
                throw new Org.BouncyCastle.Security.KeyException("La contraseña de la llave privada no es correcta.", cre);
            }
            catch (Exception ex)
            {
                throw new Org.BouncyCastle.Security.KeyException(ex.Message, ex);
            }
          
            
          }


        //Recupera los bytes de longitud en los datos del certificado
        private static int GetIntegerSize(BinaryReader binr)
        {
            byte bytetmp = 0;
            byte lowbyte = 0;
            byte hibyte = 0;
            int count = 0;
            // Reads one DER INTEGER header and leaves the stream at the first non-zero value byte.
            // It returns 0 if the tag is not 02.
            bytetmp = binr.ReadByte();
            //Verificar que es de tipo entero
            if (bytetmp != 0x02) return 0;
            //Verificar longitd
            bytetmp = binr.ReadByte();
            if (bytetmp == 0x81) count = binr.ReadByte(); //Si la longitd es mayor a 0x80 , se le resta 0x80 para obtener los bytes que vienen en seguida
            else if (bytetmp == 0x82) //Indica que viene 2 bytes mas de longitud
            {
                hibyte = binr.ReadByte(); //Se lee del archivo, primero el byte mas significativo y esta derecho escritura
                lowbyte = binr.ReadByte();
                // Reversing the two bytes makes BitConverter's little-endian read give hi*256+low.
                // Bytes 01 01 give 257.
                byte[] modint = { lowbyte, hibyte, 0x00, 0x00 };
                count = BitConverter.ToInt32(modint, 0); //En terminos de números convertir esos datos
            }
            else
            {
                count = bytetmp; //Un byte,
            }

            // Leading zero bytes are consumed and subtracted. Length 81 with a leading 00 returns
            // 128; DecodeRSAPrivateKey pads the values back to the sizes ImportParameters expects.
            while (binr.ReadByte() == 0x00)
            {	//Skipping de 0s

                count -= 1;
            }
            // The loop reads one non-zero byte too many, so step back to keep it as the first
            // value byte.
            binr.BaseStream.Seek(-1, SeekOrigin.Current);	//Último valos leido no era cero, y dar un paso atrás
            return count;
        }

        public ICipherParameters Parameters
        {
            get => parameters;
            set => parameters = value;
        }
        /// <summary>
        /// Null when the BouncyCastle path succeeded. Use Parameters, which both paths set.
        /// </summary>
        public RSACryptoServiceProvider Rsa
        {
            get => rsa;
            set => rsa = value;
        }
    }
    
}
