/* Stand-in for Windows' advapi32.dll, which can't be had off Windows: the four CryptoAPI calls
 * that Module.md5 makes, with 32-bit handles, the MD5 itself done by OpenSSL's libcrypto.
 * Built by src/WelvaVio.csproj into libadvapi32.so, where Mono looks for "advapi32.dll". */
#include <openssl/evp.h>

#define CALG_MD5 0x8003
#define HP_HASHVAL 2
#define MAX_HASHES 64

static EVP_MD_CTX *hashes[MAX_HASHES];

int CryptAcquireContextA(unsigned *provider, const char *container, const char *name, unsigned type, unsigned flags)
{
    *provider = 1;
    return 1;
}

int CryptCreateHash(unsigned provider, unsigned algid, unsigned key, unsigned flags, unsigned *hash)
{
    if (algid != CALG_MD5)
        return 0;
    for (unsigned i = 0; i < MAX_HASHES; i++) {
        if (!hashes[i]) {
            hashes[i] = EVP_MD_CTX_new();
            EVP_DigestInit_ex(hashes[i], EVP_md5(), NULL);
            *hash = i + 1;
            return 1;
        }
    }
    return 0;
}

static EVP_MD_CTX *find(unsigned hash)
{
    return hash >= 1 && hash <= MAX_HASHES ? hashes[hash - 1] : NULL;
}

int CryptHashData(unsigned hash, const unsigned char *data, unsigned length, unsigned flags)
{
    return find(hash) && EVP_DigestUpdate(find(hash), data, length);
}

/* The hash value finishes the hash, as on Windows; its slot is freed for the next one. */
int CryptGetHashParam(unsigned hash, unsigned param, unsigned char *value, unsigned *length, unsigned flags)
{
    if (!find(hash) || param != HP_HASHVAL || *length < 16 || !EVP_DigestFinal_ex(find(hash), value, length))
        return 0;
    EVP_MD_CTX_free(hashes[hash - 1]);
    hashes[hash - 1] = NULL;
    return 1;
}
