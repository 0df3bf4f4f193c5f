-- Tables and routines that the parts read and write.
CREATE TABLE IF NOT EXISTS bufferwaiting (
    trgbuffer text,
    powerq_ernr text,
    powerq_library text,
    file text,
    filelibrary text,
    asuser text,
    asprogramname text,
    trgtimestamp text,
    status text
);

CREATE TABLE IF NOT EXISTS utilisation_analysis (
    timestamp text,
    asfields text
);

CREATE TABLE IF NOT EXISTS config (
    configname text PRIMARY KEY,
    configuration text
);
